using System;
using System.Collections.Generic;

/// <summary>
/// A level address: campaign and level index (from 1). The static helpers build addresses and step
/// across campaign borders in play order.
/// </summary>
public class CampaignLevelIndex
{
	public Campaign campaign;

	public int levelIndex;

	public CampaignLevelIndex(Campaign campaign, int levelIndex)
	{
		this.campaign = campaign;
		this.levelIndex = levelIndex;
	}

	/// <summary>
	/// Keeps the index inside the campaign: below 1 gives 1, past the end gives the last level.
	/// </summary>
	public static CampaignLevelIndex ConstructValidLevelIndex(Campaign campaign, int levelIndex)
	{
		int count = CampaignConfig.GetCampaign(campaign).LevelCount;
		return new CampaignLevelIndex(campaign, Math.Max(1, Math.Min(levelIndex, count)));
	}

	/// <summary>
	/// An index before the first level or after the last one moves into the previous or next
	/// campaign, e.g. level 0 of a campaign is the last level of the one before. Gives null outside
	/// every campaign.
	/// </summary>
	public static CampaignLevelIndex ConstructCorrectLevelIndex(Campaign campaign, int levelIndex)
	{
		List<Campaign> campaigns = new List<Campaign>(CampaignSetup.Campaigns.Keys);
		int c = campaigns.IndexOf(campaign);
		if (c < 0)
		{
			return null;
		}
		while (levelIndex < 1)
		{
			if (--c < 0)
			{
				return null;
			}
			levelIndex += CampaignConfig.GetCampaign(campaigns[c]).LevelCount;
		}
		while (levelIndex > CampaignConfig.GetCampaign(campaigns[c]).LevelCount)
		{
			levelIndex -= CampaignConfig.GetCampaign(campaigns[c]).LevelCount;
			if (++c >= campaigns.Count)
			{
				return null;
			}
		}
		return new CampaignLevelIndex(campaigns[c], levelIndex);
	}

	public static CampaignLevelIndex GetPrevLevelIndex(Campaign campaign, int levelIndex)
	{
		return CampaignLevelIndex.ConstructCorrectLevelIndex(campaign, levelIndex - 1);
	}

	public static CampaignLevelIndex ConvertLevelConfig(LevelConfig level)
	{
		return level == null ? null : new CampaignLevelIndex(level.Campaign, level.Index);
	}

	public static CampaignLevelIndex GetNextLevelConfig(LevelConfig level)
	{
		return CampaignLevelIndex.GetNextLevelConfig(level.Campaign, level.Index);
	}

	public static CampaignLevelIndex GetNextLevelConfig(Campaign campaign, int levelIndex)
	{
		return CampaignLevelIndex.ConstructCorrectLevelIndex(campaign, levelIndex + 1);
	}

	public static CampaignLevelIndex GetPrevLevelConfig(LevelConfig level)
	{
		return CampaignLevelIndex.GetPrevLevelIndex(level.Campaign, level.Index);
	}

	public LevelConfig GetLevelConfig()
	{
		return CampaignConfig.GetCampaign(this.campaign).GetLevelByIndex(this.levelIndex, true);
	}

	public int GetTotalIndex()
	{
		return this.GetLevelConfig().IndexTotal;
	}

	public override string ToString()
	{
		return this.campaign + " #" + this.levelIndex;
	}
}
