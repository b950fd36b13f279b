using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The configured campaigns in play order, read once from the Campaigns table in Resources.
/// </summary>
public static class CampaignSetup
{
	public static readonly Dictionary<Campaign, CampaignConfig> Campaigns = CampaignSetup.Load();

	/// <summary>
	/// A campaign row opens a campaign; each level row after it adds the next level, numbered within
	/// its campaign and across the whole table.
	/// </summary>
	private static Dictionary<Campaign, CampaignConfig> Load()
	{
		Dictionary<Campaign, CampaignConfig> campaigns = new Dictionary<Campaign, CampaignConfig>();
		TextAsset table = Resources.Load("Campaigns") as TextAsset;
		int total = 0;
		foreach (string line in table.text.Split('\n'))
		{
			string[] cells = line.Trim().Split(',');
			if (cells.Length < 5 || cells[0].StartsWith("#"))
			{
				continue;
			}
			Campaign campaign = (Campaign)Enum.Parse(typeof(Campaign), cells[1]);
			if (cells[0] == "campaign")
			{
				List<Campaign> requirements = new List<Campaign>();
				foreach (string requirement in cells[3].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
				{
					requirements.Add((Campaign)Enum.Parse(typeof(Campaign), requirement));
				}
				campaigns.Add(campaign, new CampaignConfig(campaign, cells[2] == "1", requirements, int.Parse(cells[4])));
			}
			else
			{
				CampaignConfig config = campaigns[campaign];
				int[] scores = new int[cells.Length - 3];
				for (int i = 0; i < scores.Length; i++)
				{
					scores[i] = int.Parse(cells[i + 3]);
				}
				config.Levels.Add(new LevelConfig(campaign, config.Levels.Count + 1, ++total, cells[2], scores));
			}
		}
		return campaigns;
	}
}
