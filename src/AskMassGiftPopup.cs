using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shown while each listed friend is asked for a life through the server; then a notice tells how
/// it went, and onComplete runs when that notice closes.
/// </summary>
public class AskMassGiftPopup : IngamePopup
{
	public UILabel statusLabel;

	public static void RequestGifts(List<FriendInfo> friends, Action onComplete = null)
	{
		AskMassGiftPopup popup = PrefabLibrary.GetPreloadedPopup(typeof(AskMassGiftPopup)) as AskMassGiftPopup;
		UIUtils.Localize(popup.statusLabel, "RequestingGifts");
		popup.onClose = null;
		popup.StartAnimation();
		List<string> uids = friends.ConvertAll(friend => friend.uid);
		Server.SendPostRequest(Server.WrapRequest(new GiftsRequest("gifts/ask", uids)), delegate(WWWRequest request)
		{
			popup.onClose = delegate
			{
				SmallItemPopup.ShowPopup("icon-life", Localization.Get("GiftsRequested"), onComplete);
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
