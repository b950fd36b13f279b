using UnityEngine;

/// <summary>
/// The developers' build: no store behind it, and cheats never buy anything for free.
/// </summary>
public class CheatsPaymentService : StandalonePaymentService
{
	public override void Purchase(PurchaseKind type)
	{
		Debug.LogWarning("Cheats build: purchase of " + type + " refused, nothing credited");
	}

	public override string GetPartnerName()
	{
		return "cheats";
	}
}
