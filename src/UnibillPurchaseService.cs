using UnityEngine;

/// <summary>
/// Store purchases through Unibill's billing: only a paid answer credits the item. Init also
/// signs in to the social platform and reports the end of it as the OnSocialReady message.
/// </summary>
public class UnibillPurchaseService : AbstractPaymentService
{
	public override void Init(string userid)
	{
		base.Init(userid);
		LeaderboardAchievementService.Init(delegate(bool success)
		{
			base.gameObject.SendMessage("OnSocialReady", success, SendMessageOptions.DontRequireReceiver);
		});
	}

	public override void Purchase(PurchaseKind type)
	{
		Unibiller.initiatePurchase(type.ToString(), delegate(bool paid)
		{
			if (paid)
			{
				Payments.PurchaseMade(type, 0, Payments.GetItemValue(type));
			}
			else
			{
				Debug.Log("Purchase not paid: " + type);
			}
		});
	}

	public override string GetPartnerName()
	{
		return "googleplay";
	}
}
