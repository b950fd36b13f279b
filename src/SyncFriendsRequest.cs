/// <summary>
/// Sends the player's friends (SyncFriend items, through Server.SendPostRequestArray); the server
/// answers with those of them it knows, as a GetFriendsResponse.
/// </summary>
public class SyncFriendsRequest : AbstractRequest
{
	public static SyncFriendsRequest CreateSyncFriendsRequest()
	{
		return new SyncFriendsRequest();
	}

	public override string Serialize()
	{
		return this.CreateJson().ToJsonString();
	}

	public override string url
	{
		get
		{
			return "friends/sync";
		}
	}
}
