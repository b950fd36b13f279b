using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

/// <summary>
/// The server's data on a friend: online, lives, and the level scores by campaign when they were
/// asked for (else campaigns is null).
/// </summary>
public class FriendInfoResponse
{
	public bool online;

	public int livesAmount;

	public LevelsStatus campaigns;

	/// <summary>
	/// Reads {"online":true,"livesAmount":3,"campaigns":{"Forest":{"levelScores":{"1":1200},"lastLevel":1}}}.
	/// </summary>
	public static FriendInfoResponse Deserialize(string s)
	{
		JsonNode source = JsonNode.Parse(s);
		FriendInfoResponse result = new FriendInfoResponse();
		result.online = (bool)source["online"];
		result.livesAmount = (int)source["livesAmount"];
		JsonObject campaigns = source["campaigns"] as JsonObject;
		if (campaigns != null)
		{
			result.campaigns = new LevelsStatus();
			result.campaigns.levels = new DictionaryFixed<Campaign, CampaignInfo>();
			foreach (KeyValuePair<string, JsonNode> entry in campaigns)
			{
				CampaignInfo info = new CampaignInfo();
				info.levelScores = new DictionaryFixed<int, int>();
				foreach (KeyValuePair<string, JsonNode> score in entry.Value["levelScores"].AsObject())
				{
					info.levelScores[int.Parse(score.Key)] = (int)score.Value;
				}
				info.lastLevel = (int)entry.Value["lastLevel"];
				result.campaigns.levels[(Campaign)Enum.Parse(typeof(Campaign), entry.Key)] = info;
			}
		}
		return result;
	}
}
