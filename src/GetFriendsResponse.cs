using System.Collections.Generic;
using System.Text.Json.Nodes;

/// <summary>
/// The server's answer to a friends sync: the friends it knows, with their online state.
/// </summary>
public class GetFriendsResponse
{
	public List<FriendInfo> friends = new List<FriendInfo>();

	/// <summary>
	/// Reads {"friends":[{"uid":..,"name":..,"lastName":..,"photo":..,"online":..}]}.
	/// </summary>
	public static GetFriendsResponse Deserialize(string s)
	{
		GetFriendsResponse result = new GetFriendsResponse();
		foreach (JsonNode item in JsonNode.Parse(s)["friends"].AsArray())
		{
			FriendInfo friend = new FriendInfo();
			friend.uid = (string)item["uid"];
			friend.name = (string)item["name"];
			friend.lastName = (string)item["lastName"];
			friend.photo = (string)item["photo"];
			friend.online = (bool)item["online"];
			result.friends.Add(friend);
		}
		return result;
	}
}
