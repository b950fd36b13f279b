using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shown while a life goes to each listed friend through the server; then the sent notice (for one
/// friend or many) opens, and onComplete runs when that notice closes.
/// </summary>
public class SendMassGiftPopup : IngamePopup
{
	public UILabel statusLabel;

	public static void SendGifts(List<FriendInfo> friends, Action onComplete = null)
	{
		SendMassGiftPopup popup = PrefabLibrary.GetPreloadedPopup(typeof(SendMassGiftPopup)) as SendMassGiftPopup;
		UIUtils.Localize(popup.statusLabel, "SendingGifts");
		popup.onClose = null;
		popup.StartAnimation();
		List<string> uids = friends.ConvertAll(friend => friend.uid);
		Server.SendPostRequest(Server.WrapRequest(new GiftsRequest("gifts/send", uids)), delegate(WWWRequest request)
		{
			// The wait until the next gifts starts now.
			Auth.GiftsSent();
			popup.onClose = delegate
			{
				if (friends.Count == 1)
				{
					GiftSentPopup.ShowPopup(onComplete);
				}
				else
				{
					MultipleGiftSentPopup.ShowPopup(onComplete);
				}
			};
			popup.Close();
		}, delegate(WWWRequest request)
		{
			popup.onClose = delegate
			{
				ConfirmPopup.ShowPopup(Localization.Get("GiftsNotSent"), onComplete);
			};
			popup.Close();
		});
	}
}
