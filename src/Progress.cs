using System.Collections.Generic;

/// <summary>
/// The player's save: progress per campaign, the collected artifacts by serial and the wealth.
/// Public fields and a parameterless constructor keep it serializable.
/// </summary>
public class Progress
{
	public Dictionary<Campaign, CampaignProgress> ProgressByCampaign = new Dictionary<Campaign, CampaignProgress>();

	public Dictionary<int, Artifact> Artifacts = new Dictionary<int, Artifact>();

	/// <summary>
	/// Lives, rubies and account flags, kept by Wealth; a missing key has Wealth's default.
	/// </summary>
	public Dictionary<WealthType, int> Wealth = new Dictionary<WealthType, int>();

	/// <summary>
	/// Unix seconds when the next life started restoring (0 while lives are full), kept by Wealth.
	/// </summary>
	public long LivesRestoreStart;

	/// <summary>
	/// A fresh save with an empty entry for every configured campaign.
	/// </summary>
	public static Progress CreateDefaultSave()
	{
		Progress progress = new Progress();
		foreach (Campaign campaign in CampaignSetup.Campaigns.Keys)
		{
			progress.ProgressByCampaign[campaign] = new CampaignProgress();
		}
		return progress;
	}
}
