using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A friend (or the player, Friends.GetMyInfo) as the social network gives it, with the server's
/// extra data (online, lives, level scores) once asked for.
/// </summary>
public class FriendInfo
{
	public string uid;

	public string name;

	public string lastName;

	public string photo;

	public bool online;

	public FriendInfoResponse friendInfoResponse;

	private List<Action<FriendInfoResponse, FriendInfo>> waiting;

	public string GetName()
	{
		return this.name;
	}

	public string GetLastName()
	{
		return this.lastName;
	}

	public string GetFullName()
	{
		return (this.name + " " + this.lastName).Trim();
	}

	/// <summary>
	/// Shows the photo on the photo object (a UITexture or a renderer) and hides the loading sign.
	/// Photos are not downloaded: a blank image of the asked size stands for it.
	/// </summary>
	public void GetPhoto(GameObject loading, GameObject photo, MonsterKind fallbackFace = MonsterKind.None, int width = 100, int height = 100)
	{
		Texture2D texture = new Texture2D(width, height, TextureFormat.ARGB32, false);
		UITexture uiTexture = photo.GetComponent<UITexture>();
		if (uiTexture != null)
		{
			uiTexture.mainTexture = texture;
		}
		else
		{
			photo.GetComponent<Renderer>().material.mainTexture = texture;
		}
		NGUITools.SetActiveSelf(loading, false);
		NGUITools.SetActiveSelf(photo, true);
	}

	/// <summary>
	/// Calls back with the server's data on this friend: the kept answer, unless forceUpdate or
	/// withLevels asks for what it lacks; otherwise asks the server once (callers arriving while it
	/// is asked wait for the same answer). A failed request calls back with what is kept.
	/// </summary>
	public void GetAdditionalData(Action<FriendInfoResponse, FriendInfo> callback, bool forceUpdate, bool withLevels = false)
	{
		if (this.friendInfoResponse != null && !forceUpdate && (!withLevels || this.friendInfoResponse.campaigns != null))
		{
			callback(this.friendInfoResponse, this);
			return;
		}
		if (this.waiting != null)
		{
			this.waiting.Add(callback);
			return;
		}
		this.waiting = new List<Action<FriendInfoResponse, FriendInfo>>();
		this.waiting.Add(callback);
		Server.SendPostRequest(Server.WrapRequest(new FriendInfoRequest(this.uid, withLevels)), (WWWRequest request) =>
		{
			FriendInfoResponse response = WWWRequestEncoder.DecodeResponse<FriendInfoResponse>(request, FriendInfoResponse.Deserialize);
			if (response.campaigns == null && this.friendInfoResponse != null)
			{
				response.campaigns = this.friendInfoResponse.campaigns;
			}
			this.friendInfoResponse = response;
			this.online = response.online;
			this.CallWaiting();
		}, (WWWRequest request) =>
		{
			this.CallWaiting();
		});
	}

	private void CallWaiting()
	{
		List<Action<FriendInfoResponse, FriendInfo>> callbacks = this.waiting;
		this.waiting = null;
		foreach (Action<FriendInfoResponse, FriendInfo> callback in callbacks)
		{
			callback(this.friendInfoResponse, this);
		}
	}
}
