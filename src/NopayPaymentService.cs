using UnityEngine;

/// <summary>
/// A build with payments switched off: every purchase is refused.
/// </summary>
public class NopayPaymentService : StandalonePaymentService
{
	public override void Purchase(PurchaseKind type)
	{
		Debug.LogWarning("Payments are off in this build: " + type + " not bought");
	}

	public override string GetPartnerName()
	{
		return "nopay";
	}
}
