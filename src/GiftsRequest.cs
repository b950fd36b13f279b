using System.Collections.Generic;
using System.Text.Json.Nodes;

/// <summary>
/// A gift request for each listed friend (their uids): "gifts/send" sends each a life,
/// "gifts/ask" asks each for one.
/// </summary>
public class GiftsRequest : AbstractRequest
{
	public List<string> uids;

	private string path;

	public GiftsRequest(string path, List<string> uids)
	{
		this.path = path;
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
			return this.path;
		}
	}
}
