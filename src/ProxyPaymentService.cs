using UnityEngine;

/// <summary>
/// A sign-in service put in front of another payment service (paymentService): purchases, the
/// lives notice and invitations go on to that one. With none set, Init puts the store's service
/// behind it.
/// </summary>
public class ProxyPaymentService : AbstractPaymentService
{
	public AbstractPaymentService paymentService;

	public override void Init(string userid)
	{
		base.Init(userid);
		if (this.paymentService == null)
		{
			this.paymentService = base.gameObject.AddComponent<UnibillPurchaseService>();
			this.paymentService.Init(userid);
		}
	}

	public override void Purchase(PurchaseKind type)
	{
		this.paymentService.Purchase(type);
	}

	public override void NotifyWhenLivesFull(bool onlyWhenEmpty)
	{
		this.paymentService.NotifyWhenLivesFull(onlyWhenEmpty);
	}

	public override void InviteFriends()
	{
		this.paymentService.InviteFriends();
	}

	public override void ReportCampaignCompleted(Campaign campaign)
	{
		this.paymentService.ReportCampaignCompleted(campaign);
	}

	public override Language GetDefaultLanguage()
	{
		return this.paymentService.GetDefaultLanguage();
	}
}
