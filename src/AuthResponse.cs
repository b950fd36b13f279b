using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

/// <summary>
/// The server's answer to a login: the player's user id, the save it keeps for them (null when
/// none) and the login bonuses it grants.
/// </summary>
public class AuthResponse
{
	public string uid;

	public string progress;

	public List<BonusResponse> bonuses = new List<BonusResponse>();

	/// <summary>
	/// Reads {"uid":..,"progress":..,"bonuses":[{"id":..,"kind":"Daily","rewardType":"RUBIES","amount":1}]}.
	/// </summary>
	public static AuthResponse Deserialize(string s)
	{
		JsonNode source = JsonNode.Parse(s);
		AuthResponse result = new AuthResponse();
		result.uid = (string)source["uid"];
		result.progress = (string)source["progress"];
		foreach (JsonNode item in source["bonuses"].AsArray())
		{
			BonusResponse bonus = new BonusResponse();
			bonus.id = (string)item["id"];
			bonus.kind = (BonusKind)Enum.Parse(typeof(BonusKind), (string)item["kind"]);
			bonus.rewardType = (RewardType)Enum.Parse(typeof(RewardType), (string)item["rewardType"]);
			bonus.amount = (int)item["amount"];
			result.bonuses.Add(bonus);
		}
		return result;
	}
}
