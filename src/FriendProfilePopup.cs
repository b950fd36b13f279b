/*
 * Shows one friend's profile popup and sends its buttons on to other popups.
 * ShowFriendProfilePopup checks that the prefab exists, and SetFriendInfo then loads the photo,
 * name and stats text. The gift and message handlers read the stored friendInfo, so it must be set
 * first.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

public class FriendProfilePopup : IngamePopup {

	static public void ShowFriendProfilePopup(FriendInfo friendInfo, System.Action onClose = null)
	{
		if (!PrefabLibrary.PopupExists(typeof(FriendProfilePopup)))
		{
			Debug.LogWarning("Popup not found: FriendProfilePopup");
			return;
		}
		FriendProfilePopup popup = PrefabLibrary.GetPreloadedPopup(typeof (FriendProfilePopup)) as FriendProfilePopup;
		// Friend data is set before onClose and StartAnimation, so the label text is in place as
		// the popup opens.
		popup.SetFriendInfo(friendInfo);
		popup.onClose = onClose;
		popup.StartAnimation();
	}

	public UISprite Loading;
	public UITexture PhotoTexture;
	public UILabel FriendNameLabel;
	public UILabel StatsLabel;
	public UIButton SendGiftButton;
	public UIButton RequestGiftButton;
	public UIButton MessageButton;
	public UIButton UnlockButton;
	public UIButton DuelButton;

	private FriendInfo friendInfo = null;

	// Use this for initialization
	override protected void ManualStart () {

	}

	public void SendGift()
	{
		SendGiftPopup.ShowPopup(this.friendInfo);
	}

	public void RequestGift()
	{
		List<FriendInfo> friends = new List<FriendInfo>();
		friends.Add(this.friendInfo);
		// The single friend goes into a one-item list for the mass request, with Close passed as
		// its callback.
		AskMassGiftPopup.RequestGifts(friends, Close);
	}

	public void Message()
	{
		GuiBase.MessagePopup(this.friendInfo);
	}

	public void Duel()
	{
		ConfirmPopup.ShowPopup("Duels disabled");
	}

	public void UnlockLevel()
	{
		ConfirmPopup.ShowPopup("Unlock level (max unlocked level +1!)");
	}

	public void SetFriendInfo(FriendInfo newFriendInfo)
	{
		this.friendInfo = newFriendInfo;
		if (this.friendInfo != null)
		{
			this.friendInfo.GetPhoto(Loading.gameObject, PhotoTexture.gameObject);
			this.FriendNameLabel.text = this.friendInfo.GetFullName();
			// Text is filled at once with a null response, and SetText is also handed to
			// GetAdditionalData as its callback.
			this.SetText(null, newFriendInfo);
			this.friendInfo.GetAdditionalData(SetText, false);
		} else {
			Debug.LogError("Friend info = null");
		}
	}

	/// <summary>
	/// Both parameters are ignored; the text comes only from the stored friendInfo's first and last
	/// names.
	/// </summary>
	private void SetText(FriendInfoResponse response, FriendInfo thisFriendInfo)
	{
		StringBuilder line = new StringBuilder(256);
		Utils.AppendLine(line, this.friendInfo.GetName());
		Utils.AppendLine(line, this.friendInfo.GetLastName());
		this.StatsLabel.text = line.ToString();
	}
}
