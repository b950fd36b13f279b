using System.Text.Json.Nodes;

/// <summary>
/// Who the player logged in as, kept in PlayerPrefs ("auth_info") as JSON.
/// </summary>
public class AuthorizationInfo
{
	public string uid;

	public string platform;

	public AuthorizationInfo(string uid, string platform)
	{
		this.uid = uid;
		this.platform = platform;
	}

	public string Serialize()
	{
		JsonObject result = new JsonObject();
		result.Add("uid", this.uid);
		result.Add("platform", this.platform);
		return result.ToJsonString();
	}
}
