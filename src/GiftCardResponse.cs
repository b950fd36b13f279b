using System;
using System.Text.Json.Nodes;

/// <summary>
/// The server's answer to a gift card: the reward it gives, or success false with the
/// localization key of the refusal in error ("GiftCardInvalid", "GiftCardUsed").
/// </summary>
public class GiftCardResponse
{
	public bool success;

	public RewardType rewardType;

	public int amount;

	public string error;

	/// <summary>
	/// Reads {"success":true,"rewardType":"RUBIES","amount":10} or {"success":false,"error":"GiftCardUsed"}.
	/// </summary>
	public static GiftCardResponse Deserialize(string s)
	{
		JsonNode source = JsonNode.Parse(s);
		GiftCardResponse result = new GiftCardResponse();
		result.success = (bool)source["success"];
		if (result.success)
		{
			result.rewardType = (RewardType)Enum.Parse(typeof(RewardType), (string)source["rewardType"]);
			result.amount = (int)source["amount"];
		}
		else
		{
			result.error = (string)source["error"];
		}
		return result;
	}
}
