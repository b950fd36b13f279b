/// <summary>
/// A player's completed level scores per campaign, as exchanged with the server.
/// </summary>
public class LevelsStatus
{
	public DictionaryFixed<Campaign, CampaignInfo> levels;
}
