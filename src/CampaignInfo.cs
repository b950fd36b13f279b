/// <summary>
/// Scores by level index in one campaign, and the highest completed index (0 for none).
/// </summary>
public class CampaignInfo
{
	public DictionaryFixed<int, int> levelScores;

	public int lastLevel;
}
