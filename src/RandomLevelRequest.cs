using System.Text.Json.Nodes;

/// <summary>
/// Asks the server to pick one of the game's levels (levelCount of them) for a random-level game,
/// a reviewed level when isChecked; the answer holds the chosen "index".
/// </summary>
public class RandomLevelRequest : AbstractRequest
{
	public bool isChecked;

	public int levelCount;

	public RandomLevelRequest(bool isChecked, int levelCount)
	{
		this.isChecked = isChecked;
		this.levelCount = levelCount;
	}

	public override string Serialize()
	{
		JsonObject result = this.CreateJson();
		result.Add("checked", this.isChecked);
		result.Add("levelCount", this.levelCount);
		return result.ToJsonString();
	}

	/// <summary>
	/// Reads the chosen level's index from the answer, {"index":3}.
	/// </summary>
	public static int DeserializeIndex(string s)
	{
		return (int)JsonNode.Parse(s)["index"];
	}

	public override string url
	{
		get
		{
			return "levels/random";
		}
	}
}
