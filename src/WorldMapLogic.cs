using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The world map scene's root. It registers itself while it exists and finds level buttons among its
/// children.
/// </summary>
public class WorldMapLogic : MonoBehaviour
{
	private static WorldMapLogic instance;

	private List<LevelButtonNew> levelButtons;

	public static WorldMapLogic GetInstance()
	{
		return WorldMapLogic.instance;
	}

	private void Awake()
	{
		WorldMapLogic.instance = this;
	}

	private void OnDestroy()
	{
		if (WorldMapLogic.instance == this)
		{
			WorldMapLogic.instance = null;
		}
	}

	/// <summary>
	/// The map's buttons, inactive ones included, are gathered once on first use.
	/// </summary>
	public LevelButtonNew GetLevelButton(CampaignLevelIndex campaignLevelIndex, int subIndex)
	{
		if (this.levelButtons == null)
		{
			this.levelButtons = new List<LevelButtonNew>(base.GetComponentsInChildren<LevelButtonNew>(true));
		}
		return LevelButtonNew.FindButtonByClosestIndex(campaignLevelIndex, subIndex, this.levelButtons);
	}

	/// <summary>
	/// The highest campaign with a completed level, or None.
	/// </summary>
	public static Campaign GetMaxCampaignFromListWithLevels(DictionaryFixed<Campaign, CampaignInfo> levels)
	{
		Campaign max = Campaign.None;
		foreach (KeyValuePair<Campaign, CampaignInfo> campaign in levels)
		{
			if (campaign.Value != null && campaign.Value.lastLevel > 0 && max < campaign.Key)
			{
				max = campaign.Key;
			}
		}
		return max;
	}
}
