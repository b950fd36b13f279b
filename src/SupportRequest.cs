using System.Text.Json.Nodes;

/// <summary>
/// A message to support, with the player's save when it was asked to go along (else null).
/// </summary>
public class SupportRequest : AbstractRequest
{
	public string message;

	public string progress;

	public SupportRequest(string message, string progress)
	{
		this.message = message;
		this.progress = progress;
	}

	public override string Serialize()
	{
		JsonObject result = this.CreateJson();
		result.Add("message", this.message);
		result.Add("progress", this.progress);
		return result.ToJsonString();
	}

	public override string url
	{
		get
		{
			return "support/event";
		}
	}
}
