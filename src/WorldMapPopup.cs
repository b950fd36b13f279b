using System;
using UnityEngine;

/// <summary>
/// Shows a campaign and its stars and opens that campaign's world map; closing it runs onClose.
/// </summary>
public class WorldMapPopup : IngamePopup
{
	public UILabel campaignLabel;
	public UILabel starsLabel;

	private Campaign campaign;

	public static bool PopupExists()
	{
		return PrefabLibrary.PopupExists(typeof(WorldMapPopup));
	}

	public static void ShowPopup(Action onClose)
	{
		WorldMapPopup.ShowPopup(ProgressLogic.GetMaxUnlockedCampaign(), onClose);
	}

	/// <summary>
	/// Without the popup onClose runs at once, so quitting a level still reaches the menu.
	/// </summary>
	public static void ShowPopup(Campaign campaign, Action onClose)
	{
		if (!WorldMapPopup.PopupExists())
		{
			Debug.Log("WorldMapPopup not found!");
			if (onClose != null)
			{
				onClose();
			}
			return;
		}
		WorldMapPopup popup = PrefabLibrary.GetPreloadedPopup(typeof(WorldMapPopup)) as WorldMapPopup;
		popup.campaign = campaign;
		UIUtils.Localize(popup.campaignLabel, campaign.ToString());
		popup.starsLabel.text = ProgressLogic.GetStarsInCampaign(campaign) + "/" + ProgressLogic.GetMaxStarsInCampaign(campaign);
		popup.onClose = onClose;
		popup.StartAnimation();
	}

	/// <summary>
	/// Cancelled rather than closed, so onClose does not load another scene over the map.
	/// </summary>
	public void OpenMap()
	{
		this.Cancel();
		ScenesLogic.LoadWorldMapScene(this.campaign);
	}
}
