using System.Collections.Generic;

/// <summary>
/// The player's friends (as the payment/social service last synced them) and the player's own
/// entry among them.
/// </summary>
public static class Friends
{
	private static List<FriendInfo> friends = new List<FriendInfo>();

	private static FriendInfo myInfo = new FriendInfo();

	/// <summary>
	/// The same object every time, with the player's current uid.
	/// </summary>
	public static FriendInfo GetMyInfo()
	{
		Friends.myInfo.uid = Payments.GetClientSystemUid();
		return Friends.myInfo;
	}

	public static List<FriendInfo> GetFriends()
	{
		return Friends.friends;
	}

	public static int GetFriendsCount()
	{
		return Friends.friends.Count;
	}

	public static void UpdateFriends(List<FriendInfo> list)
	{
		Friends.friends = new List<FriendInfo>(list);
	}

	public static bool IsFriendsSupported()
	{
		return The.paymentService.IsFriendsSupported();
	}

	public static void InviteFriends()
	{
		The.paymentService.InviteFriends();
	}

	/// <summary>
	/// Keeps the player's name and photo in GetMyInfo() and gives the request that sends them, in
	/// the player's name.
	/// </summary>
	public static AbstractRequest CreateSyncMyInfoRequest(string name, string photo, string lastName, int gender, string language)
	{
		Friends.myInfo.name = name;
		Friends.myInfo.photo = photo;
		Friends.myInfo.lastName = lastName;
		return Server.WrapRequest(new SyncMyInfoRequest(name, photo, lastName, gender, language));
	}
}
