using System.Collections.Generic;

/// <summary>
/// Progress in one campaign: the best result per level index and the highest unlocked index
/// (0 while nothing is completed).
/// </summary>
public class CampaignProgress
{
	public Dictionary<int, LevelProgress> levelProgress = new Dictionary<int, LevelProgress>();

	public int maxUnlockedLevelIndex;
}
