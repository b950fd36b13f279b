using System.Text.Json.Nodes;

/// <summary>
/// One friend from the social network, sent among the items of a SyncFriendsRequest.
/// </summary>
public class SyncFriend : AbstractRequest
{
	public string uid;

	public string name;

	public string photo;

	public string lastName;

	public string link;

	public SyncFriend(string uid, string name, string photo, string lastName, string link)
	{
		this.uid = uid;
		this.name = name;
		this.photo = photo;
		this.lastName = lastName;
		this.link = link;
	}

	public override string Serialize()
	{
		JsonObject result = this.CreateJson();
		result.Add("uid", this.uid);
		result.Add("name", this.name);
		result.Add("photo", this.photo);
		result.Add("lastName", this.lastName);
		result.Add("link", this.link);
		return result.ToJsonString();
	}
}
