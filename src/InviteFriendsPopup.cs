using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lists the friends who can be invited, each with a tick (all ticked at first); Invite hands the
/// ticked ones to the caller.
/// </summary>
public class InviteFriendsPopup : IngamePopup
{
	public GameObject friendsList;

	private Dictionary<UIToggle, FriendInfo> toggles = new Dictionary<UIToggle, FriendInfo>();
	private Action<List<FriendInfo>> onInvite;

	public static void ShowPopup(List<FriendInfo> friends, Action<List<FriendInfo>> onInvite)
	{
		InviteFriendsPopup popup = PrefabLibrary.GetPreloadedPopup(typeof(InviteFriendsPopup)) as InviteFriendsPopup;
		popup.onInvite = onInvite;
		popup.SetFriends(friends);
		popup.StartAnimation();
	}

	/// <summary>
	/// Each friend's tick is an object named after the friend's uid, with the name as its label.
	/// </summary>
	private void SetFriends(List<FriendInfo> friends)
	{
		foreach (UIToggle toggle in this.toggles.Keys)
		{
			NGUITools.Destroy(toggle.gameObject);
		}
		this.toggles.Clear();
		foreach (FriendInfo friend in friends)
		{
			GameObject go = NGUITools.AddChild(this.friendsList);
			go.name = friend.uid;
			NGUITools.AddChild(go).AddComponent<UILabel>().text = friend.GetFullName();
			UIToggle toggle = go.AddComponent<UIToggle>();
			toggle.value = true;
			this.toggles.Add(toggle, friend);
		}
	}

	public void Invite()
	{
		List<FriendInfo> invited = new List<FriendInfo>();
		foreach (KeyValuePair<UIToggle, FriendInfo> pair in this.toggles)
		{
			if (pair.Key.value)
			{
				invited.Add(pair.Value);
			}
		}
		this.Close();
		this.onInvite(invited);
	}
}
