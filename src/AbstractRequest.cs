using System.Text.Json.Nodes;

/// <summary>
/// A request to the game server: its JSON body and the path under the server address it is
/// posted to.
/// </summary>
public abstract class AbstractRequest
{
	public abstract string Serialize();

	public virtual string url
	{
		get
		{
			return string.Empty;
		}
	}

	/// <summary>
	/// Starts a JSON body with the request's type tag, the way ReferralRequest writes "_t".
	/// </summary>
	protected JsonObject CreateJson()
	{
		JsonObject result = new JsonObject();
		result.Add("_t", this.GetType().Name);
		return result;
	}
}
