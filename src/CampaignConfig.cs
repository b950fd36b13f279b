using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One campaign: its levels in order, the campaigns to complete before it and the stars it asks
/// for after that.
/// </summary>
public class CampaignConfig
{
	public Campaign Campaign;

	public List<LevelConfig> Levels = new List<LevelConfig>();

	public List<Campaign> Requirements;

	public LevelRequirements levelRequirements;

	private bool unlockedByDefault;

	public CampaignConfig(Campaign campaign, bool unlockedByDefault, List<Campaign> requirements, int starsNeeded)
	{
		this.Campaign = campaign;
		this.unlockedByDefault = unlockedByDefault;
		this.Requirements = requirements;
		this.levelRequirements = new LevelRequirements(starsNeeded);
	}

	public int LevelCount
	{
		get { return this.Levels.Count; }
	}

	/// <summary>
	/// A campaign that is not configured (such as None) gives an empty config with no levels.
	/// </summary>
	public static CampaignConfig GetCampaign(Campaign campaign)
	{
		CampaignConfig config;
		if (CampaignSetup.Campaigns.TryGetValue(campaign, out config))
		{
			return config;
		}
		return new CampaignConfig(campaign, false, new List<Campaign>(), 0);
	}

	public bool IsUnlockedByDefault()
	{
		return this.unlockedByDefault;
	}

	/// <summary>
	/// Level indices start at 1. Gives null when there is no such level, logging it if asked.
	/// </summary>
	public LevelConfig GetLevelByIndex(int index, bool logMissing)
	{
		if (index >= 1 && index <= this.Levels.Count)
		{
			return this.Levels[index - 1];
		}
		if (logMissing)
		{
			Debug.LogError("No level " + index + " in campaign " + this.Campaign);
		}
		return null;
	}
}
