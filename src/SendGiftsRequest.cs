using System.Collections.Generic;
using System.Text.Json.Nodes;

/// <summary>
/// Sends one life to each listed friend (their uids).
/// </summary>
public class SendGiftsRequest : AbstractRequest
{
	public List<string> uids;

	public SendGiftsRequest(List<string> uids)
	{
		this.uids = uids;
	}

	public override string Serialize()
	{
		JsonObject result = this.CreateJson();
		JsonArray array = new JsonArray();
		foreach (string uid in this.uids)
		{
			array.Add(uid);
		}
		result.Add("uids", array);
		return result.ToJsonString();
	}

	public override string url
	{
		get
		{
			return "gifts/send";
		}
	}
}
