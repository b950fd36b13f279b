using System.Text.Json.Nodes;

/// <summary>
/// Stores the player's save on the server; a later login gives it back (AuthResponse.progress).
/// Sent in the player's name (Server.WrapRequest).
/// </summary>
public class SaveProgressRequest : AbstractRequest
{
	public string progress;

	public SaveProgressRequest(string progress)
	{
		this.progress = progress;
	}

	public override string Serialize()
	{
		JsonObject result = this.CreateJson();
		result.Add("progress", this.progress);
		return result.ToJsonString();
	}

	public override string url
	{
		get
		{
			return "progress/save";
		}
	}
}
