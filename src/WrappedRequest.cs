using System.Text.Json.Nodes;

/// <summary>
/// A request sent in the player's name: the player's uid with the request inside, posted to the
/// inner request's url. Server.WrapRequest makes it.
/// </summary>
public class WrappedRequest : AbstractRequest
{
	public string uid;

	public AbstractRequest request;

	public WrappedRequest(string uid, AbstractRequest request)
	{
		this.uid = uid;
		this.request = request;
	}

	public override string Serialize()
	{
		JsonObject result = this.CreateJson();
		result.Add("uid", this.uid);
		result.Add("request", JsonNode.Parse(this.request.Serialize()));
		return result.ToJsonString();
	}

	public override string url
	{
		get
		{
			return this.request.url;
		}
	}
}
