using System.Text.Json.Nodes;

/// <summary>
/// Asks for a friend's online state and lives, and with withLevels also the friend's level scores;
/// answered as a FriendInfoResponse.
/// </summary>
public class FriendInfoRequest : AbstractRequest
{
	public string uid;

	public bool withLevels;

	public FriendInfoRequest(string uid, bool withLevels)
	{
		this.uid = uid;
		this.withLevels = withLevels;
	}

	public override string Serialize()
	{
		JsonObject result = this.CreateJson();
		result.Add("uid", this.uid);
		result.Add("withLevels", this.withLevels);
		return result.ToJsonString();
	}

	public override string url
	{
		get
		{
			return "friends/info";
		}
	}
}
