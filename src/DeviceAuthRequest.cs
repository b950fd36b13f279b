using System.Text.Json.Nodes;

/// <summary>
/// Logs in with an id the platform gives (device id, Play Games or Kakao user id).
/// </summary>
public class DeviceAuthRequest : AuthRequest
{
	public string uid;

	public string platform;

	public DeviceAuthRequest(string uid, string platform)
	{
		this.uid = uid;
		this.platform = platform;
	}

	public override string Serialize()
	{
		JsonObject result = this.CreateJson();
		result.Add("uid", this.uid);
		result.Add("platform", this.platform);
		return result.ToJsonString();
	}

	public override string url
	{
		get
		{
			return "auth/device";
		}
	}
}
