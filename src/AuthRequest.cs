/// <summary>
/// A login request to the game server; each way of logging in is its own kind.
/// </summary>
public abstract class AuthRequest : AbstractRequest
{
	public override string url
	{
		get
		{
			return "auth";
		}
	}
}
