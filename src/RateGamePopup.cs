using System;
using UnityEngine;

/// <summary>
/// Asks the player to rate the game and opens its store page.
/// </summary>
public class RateGamePopup : IngamePopup
{
	public UILabel rateText;

	public static bool PopupExists()
	{
		return PrefabLibrary.PopupExists(typeof(RateGamePopup));
	}

	public static void ShowPopup(Action onClose = null)
	{
		RateGamePopup popup = PrefabLibrary.GetPreloadedPopup(typeof(RateGamePopup)) as RateGamePopup;
		UIUtils.Localize(popup.rateText, "RateGameText");
		popup.onClose = onClose;
		popup.StartAnimation();
	}

	/// <summary>
	/// The App Store page on iOS, the Play Store page of the bundle elsewhere.
	/// </summary>
	public void Rate()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			Utils.OpenURL("itms-apps://itunes.apple.com/app/id" + The.config.iOSAppID);
		}
		else
		{
			Utils.OpenURL("market://details?id=" + The.config.bundleID);
		}
		this.Close();
	}
}
