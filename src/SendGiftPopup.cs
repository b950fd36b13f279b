/*
 * Shows a popup for sending a gift to one friend, or, when gifts cannot be sent now, a timer popup
 * if gifting is possible in general and an invite popup otherwise. ShowPopup takes a preloaded
 * instance, sets the friend, stores the close callback and then starts the animation. The button
 * wraps the friend in a one-element list for the mass-gift sender and closes once it completes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SendGiftPopup : IngamePopup
{
	public UISprite Loading;
	public UITexture PhotoTexture;
	public UILabel FriendNameLabel;
	public UIButton SendGiftButton;

	FriendInfo friendInfo;

	public static void ShowPopup(FriendInfo friendInfo, Action onClose = null)
	{
		if (Auth.CanGiftsBeSentNow())
		{
			SendGiftPopup popup = PrefabLibrary.GetPreloadedPopup(typeof(SendGiftPopup)) as SendGiftPopup;
			popup.SetFriendInfo(friendInfo);

			popup.onClose = onClose;

			popup.StartAnimation();
		}
		else if (Auth.CanGiftsBeSentInGeneral())
		{
			GiftNotSentTimerPopup.ShowPopup(onClose: onClose);
		}
		else
		{
			GiftNotSentInvitePopup.ShowPopup(onClose: onClose);
		}
	}

	protected override void ManualStart()
	{
		EventDelegate.Set(SendGiftButton.onClick, () =>
		{
			List<FriendInfo> friendInfos = new List<FriendInfo>();
			friendInfos.Add(friendInfo);
			SendMassGiftPopup.SendGifts(friendInfos, onComplete: Close);
		});
	}

	public void SetFriendInfo(FriendInfo newFriendInfo)
	{
		if (newFriendInfo == null)
		{
			Debug.LogError("Sending gift to null?!");
			// A null friend is replaced with a placeholder so the photo and name calls below never
			// get null.
			newFriendInfo = new FriendInfo
			{
				name = string.Empty,
				lastName = "Secret",
				uid = string.Empty
			};
		}

		friendInfo = newFriendInfo;
		friendInfo.GetPhoto(Loading.gameObject, PhotoTexture.gameObject, MonsterKind.None, 100, 100);
		FriendNameLabel.text = friendInfo.GetFullName();
	}
}
