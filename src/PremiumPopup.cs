using UnityEngine;

/// <summary>
/// Offers the premium account and the no-ads account from the store.
/// </summary>
public class PremiumPopup : IngamePopup
{
	public UILabel premiumLabel;
	public UILabel noAdsLabel;

	public static bool PopupExists()
	{
		return PrefabLibrary.PopupExists(typeof(PremiumPopup));
	}

	public static void ShowPremiumAndAdsPopup()
	{
		PremiumPopup popup = PrefabLibrary.GetPreloadedPopup(typeof(PremiumPopup)) as PremiumPopup;
		popup.premiumLabel.text = string.Format(Localization.Get("BuyPremiumForPrice"), Payments.GetItemPrice(PurchaseKind.premium_account));
		popup.noAdsLabel.text = string.Format(Localization.Get("BuyNoAdsForPrice"), Payments.GetItemPrice(PurchaseKind.no_ads));
		popup.StartAnimation();
	}

	/// <summary>
	/// Closes right after starting the purchase, as the VIP popup does.
	/// </summary>
	public void BuyPremium()
	{
		Payments.Purchase(PurchaseKind.premium_account);
		this.Close();
	}

	public void BuyNoAds()
	{
		Payments.Purchase(PurchaseKind.no_ads);
		this.Close();
	}
}
