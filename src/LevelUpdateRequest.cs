using System.Text.Json.Nodes;

/// <summary>
/// Tells the server the score of a level the player finished (Server.UpdateLastLevel), so
/// friends see it.
/// </summary>
public class LevelUpdateRequest : AbstractRequest
{
	public Campaign campaign;

	public int levelIndex;

	public bool completed;

	public int scores;

	public LevelUpdateRequest(Campaign campaign, int levelIndex, bool completed, int scores)
	{
		this.campaign = campaign;
		this.levelIndex = levelIndex;
		this.completed = completed;
		this.scores = scores;
	}

	public override string Serialize()
	{
		JsonObject result = this.CreateJson();
		result.Add("campaign", this.campaign.ToString());
		result.Add("levelIndex", this.levelIndex);
		result.Add("completed", this.completed);
		result.Add("scores", this.scores);
		return result.ToJsonString();
	}

	public override string url
	{
		get
		{
			return "levels/update";
		}
	}
}
