using System.Text.Json.Nodes;

/// <summary>
/// Activates a gift card code; answered as a GiftCardResponse.
/// </summary>
public class GiftCardRequest : AbstractRequest
{
	public string code;

	public GiftCardRequest(string code)
	{
		this.code = code;
	}

	public override string Serialize()
	{
		JsonObject result = this.CreateJson();
		result.Add("code", this.code);
		return result.ToJsonString();
	}

	public override string url
	{
		get
		{
			return "giftcard/activate";
		}
	}
}
