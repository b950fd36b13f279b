/// <summary>
/// When ads and the more-games list are shown.
/// </summary>
public static class ZenmerexHelper
{
	/// <summary>
	/// Ads show unless the account is no-ads or premium.
	/// </summary>
	public static bool ShowAdsNow()
	{
		return !Wealth.IsNoAdsAccount() && !Wealth.IsPremiumAccount();
	}

	/// <summary>
	/// House ads (the game maker's banners) need a house-ad id in the build.
	/// </summary>
	public static bool ShowHouseAdsNow()
	{
		return ZenmerexHelper.ShowAdsNow() && !string.IsNullOrEmpty(GlobalSetup.projectConfig.houseAdId);
	}

	/// <summary>
	/// The more-games list is a Play Store search, so only Play Store builds show it.
	/// </summary>
	public static bool ShowMoreGames()
	{
		return PartnerSetup.partner == PartnerKind.PlaystoreAndroid;
	}
}
