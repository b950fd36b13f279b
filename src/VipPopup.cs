/*
 * Offers a premium account purchase or routes to another popup. ShowPopup prefers the combined
 * premium-and-ads popup when that setup flag is on and the account is not no-ads. Otherwise it
 * shows this popup if VIP is enabled and its prefab exists, and falls back to a small item popup
 * with the max-received-gifts text. SetText runs before StartAnimation so the labels show the
 * price and the ads or no-ads description.
 */
using UnityEngine;

public class VipPopup : IngamePopup 
{
	public UIButton VipButton;
	public UILabel vipButtonLabel;
	public UILabel vipTextLabel;
	
	internal void SetText()
	{	
		vipButtonLabel.text = string.Format(Localization.Get("BuyVipForRuby"), Payments.GetItemPrice(PurchaseKind.premium_account));

		if (vipTextLabel != null)
		{
            if (!ZenmerexHelper.ShowAdsNow())
            {
                vipTextLabel.text = Localization.Get("BuyVipDescr");
            }
            else
            {
                vipTextLabel.text = Localization.Get("BuyVipDescrAds");
            }
		}
		else
		{
			Debug.LogWarning("No vipLabelText label found!");
		}
	}

	protected override void ManualStart()
	{
		EventDelegate.Set(VipButton.onClick, () =>
		{
			Payments.Purchase(PurchaseKind.premium_account);
			// Close is called right after the purchase call returns, without checking its outcome.
			Close();
		});
	}

	public static bool PopupExists()
    {
		if (!GlobalSetup.IsVipEnabled())
        {
			return false;
        }

		return PrefabLibrary.PopupExists(typeof(VipPopup));
    }

	public static void ShowPopup()
	{
		if (GlobalSetup.ShowPremiumAndAdsPopup() && !Wealth.IsNoAdsAccount())
        {
            if (PremiumPopup.PopupExists())
            {
                PremiumPopup.ShowPremiumAndAdsPopup();
            }
            else
            {
                SmallItemPopup.ShowPopup("icon-life", Localization.Get("ReceivedGiftsMaxDescr"));
            }
        }
		else if (PopupExists())
		{
			VipPopup popup = PrefabLibrary.GetPreloadedPopup(typeof(VipPopup)) as VipPopup;
			popup.SetText();

			popup.StartAnimation();
		}
		else
		{
			SmallItemPopup.ShowPopup("icon-life", Localization.Get("ReceivedGiftsMaxDescr"));
		}
	}
}
