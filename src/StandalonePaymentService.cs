using System;
using UnityEngine;

/// <summary>
/// A build without a store or platform account: the player is known by an id made on the first
/// run and kept in PlayerPrefs. Purchases are refused.
/// </summary>
public class StandalonePaymentService : AbstractPaymentService
{
	private const string ClientIdKey = "standalone_uid";

	public override string GetClientId()
	{
		string id = PlayerPrefs.GetString(StandalonePaymentService.ClientIdKey);
		if (string.IsNullOrEmpty(id))
		{
			id = Guid.NewGuid().ToString("N");
			PlayerPrefs.SetString(StandalonePaymentService.ClientIdKey, id);
			PlayerPrefs.Save();
		}
		return id;
	}

	public override string GetPartnerName()
	{
		return "standalone";
	}
}
