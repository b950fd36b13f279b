/*
 * Tests the friend features: map friend buttons, the friend profile and its buttons, sending gifts
 * and the resend timer, invites, gift-card codes and bug reports. Each test starts the game
 * through Start, which resets it with TestGame.Reset and builds the menu for the chosen partner.
 * It then drives popups by their static Show calls and by TestGame.Click. Between steps it runs
 * PlayerLoop so that popups and server replies take effect, and only then checks labels, which
 * popups are shown and what the GameServer recorded. The order of calls in each test matters,
 * because most results only appear after the next PlayerLoop.Run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FriendsTests
{
	/// <summary>
	/// The partner is set before MenuScene.Build so the menu is built for it. With kakaoLogin,
	/// OnLogin and SyncFriends are sent to the Integration object as JSON. The player logs in as
	/// user 42, and the friends arrive as Jun (id 7) and then Ara (id 6). The tests rely on that
	/// order through GetFriends()[0] and [1].
	/// </summary>
	private static GameServer Start(PartnerKind partner, bool kakaoLogin = false)
	{
		GameServer server = TestGame.Reset();
		PartnerSetup.partner = partner;
		MenuScene.Build();
		PlayerLoop.Run(1f);
		GameObject integration = Integration.instance.gameObject;
		if (kakaoLogin)
		{
			integration.SendMessage("OnLogin", "{\"user_id\":42,\"nickname\":\"Mina\",\"profile_image_url\":\"p\"}");
			PlayerLoop.Run(1f);
			integration.SendMessage("SyncFriends", "{\"app_friends_info\":[{\"user_id\":7,\"nickname\":\"Jun\",\"profile_image_url\":\"u\"},{\"user_id\":6,\"nickname\":\"Ara\",\"profile_image_url\":\"v\"}],\"friends_info\":[]}");
			PlayerLoop.Run(1f);
		}
		// Any SmallItemPopup shown at start is closed up to three times, with a second of loop
		// after each. The assert then makes sure every test begins with no popup on screen.
		for (int i = 0; i < 3; i++)
		{
			FriendsTests.Close<SmallItemPopup>();
		}
		Assert.False(IngamePopup.PopupsShown());
		return server;
	}

	private static T Popup<T>() where T : IngamePopup
	{
		return (T)PrefabLibrary.GetPreloadedPopup(typeof(T));
	}

	/// <summary>
	/// A popup counts as shown only while the GameObject of its preloaded instance is active.
	/// </summary>
	private static bool Shown<T>() where T : IngamePopup
	{
		return Popup<T>().gameObject.activeSelf;
	}

	/// <summary>
	/// The loop runs after Close so that whatever the close sets off has happened before the next
	/// check.
	/// </summary>
	private static void Close<T>() where T : IngamePopup
	{
		Popup<T>().Close();
		PlayerLoop.Run(1f);
	}

	/// <summary>
	/// The parent setter keeps world placement, but a fresh parent sits at the origin, so the
	/// child's local position stays zero.
	/// </summary>
	private static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>
	/// The button is built by hand with the parts FriendButtonUnity works on: online marker, life
	/// button, loading sprite, photo renderer and a BoxCollider for clicks. Sync then fills these
	/// parts from the friend.
	/// </summary>
	private static FriendButtonUnity MapButton(FriendInfo friend)
	{
		GameObject go = new GameObject("FriendButton");
		go.AddComponent<BoxCollider>();
		FriendButtonUnity button = go.AddComponent<FriendButtonUnity>();
		button.onlineObject = FriendsTests.Child(go, "Online");
		button.lifeButton = FriendsTests.Child(go, "LifeButton");
		button.Loading = FriendsTests.Child(go, "Loading").AddComponent<SpriteRenderer>();
		button.PhotoTexture = FriendsTests.Child(go, "Photo").AddComponent<MeshRenderer>();
		button.Sync(friend);
		return button;
	}

	[Fact]
	public void FriendButtonOnTheMapShowsTheFriendAndOpensItsProfile()
	{
		// The server maps Kakao id "7" to user "user-jun" and holds a save for Jun with 2 lives.
		// Ara gets no server user at all.
		GameServer server = FriendsTests.Start(PartnerKind.Kakao, true);
		Progress junSave = Progress.CreateDefaultSave();
		junSave.Wealth[WealthType.LIVES] = 2;
		server.users["7"] = "user-jun";
		server.saves["user-jun"] = Saves.Serialize(junSave);
		FriendButtonUnity jun = FriendsTests.MapButton(Friends.GetFriends()[0]);
		FriendButtonUnity ara = FriendsTests.MapButton(Friends.GetFriends()[1]);
		FriendButtonUnity me = FriendsTests.MapButton(Friends.GetMyInfo());
		// After one second, Jun's photo is loaded at width 48 and its loading sprite is hidden.
		// Jun, who is known to the server, shows the online marker and life button. Ara shows
		// neither. The player's own button never shows a life button.
		PlayerLoop.Run(1f);
		Assert.Equal(48, jun.PhotoTexture.material.mainTexture.width);
		Assert.False(jun.Loading.gameObject.activeSelf);
		Assert.True(jun.onlineObject.activeSelf && jun.lifeButton.activeSelf);
		Assert.False(ara.onlineObject.activeSelf || ara.lifeButton.activeSelf);
		Assert.False(me.lifeButton.activeSelf);
		// The photos of consecutive friends differ by 5 in sorting order.
		Assert.Equal(5, ara.PhotoTexture.sortingOrder - jun.PhotoTexture.sortingOrder);
		// Both buttons are clicked in the same frame, and the profile shows Jun, not Ara.
		jun.SendMessage("OnMouseDown");
		ara.SendMessage("OnMouseDown");
		PlayerLoop.Run(1f);
		Assert.Equal("Jun", FriendsTests.Popup<FriendProfilePopup>().FriendNameLabel.text);
		// Closing the profile makes exactly one more friends/info request to the server.
		int asked = server.received.Count(r => r.path == "friends/info");
		FriendsTests.Close<FriendProfilePopup>();
		Assert.Equal(asked + 1, server.received.Count(r => r.path == "friends/info"));
		// Once gifts are marked as sent, a fresh Sync hides Jun's life button.
		Auth.GiftsSent();
		jun.Sync(Friends.GetFriends()[0]);
		Assert.False(jun.lifeButton.activeSelf);
		TestGame.NoErrors();
	}

	[Fact]
	public void FriendProfileShowsTheFriendAndItsButtonsLeadOn()
	{
		GameServer server = FriendsTests.Start(PartnerKind.Kakao, true);
		FriendInfo jun = Friends.GetFriends()[0];
		FriendProfilePopup.ShowFriendProfilePopup(jun);
		PlayerLoop.Run(1f);
		Assert.Equal("Jun", FriendsTests.Popup<FriendProfilePopup>().FriendNameLabel.text);
		Assert.StartsWith("Jun", FriendsTests.Popup<FriendProfilePopup>().StatsLabel.text);
		// Each profile button is found by its name. Message and Duel only show a ConfirmPopup.
		// UnlockLevel asks for confirmation. SendGift opens the gift popup for the same friend.
		TestGame.Click("Message");
		Assert.Equal("Messages are not available yet: Jun", FriendsTests.Popup<ConfirmPopup>().Header.text);
		FriendsTests.Close<ConfirmPopup>();
		TestGame.Click("Duel");
		Assert.Equal("Duels disabled", FriendsTests.Popup<ConfirmPopup>().Header.text);
		FriendsTests.Close<ConfirmPopup>();
		TestGame.Click("UnlockLevel");
		Assert.StartsWith("Unlock level", FriendsTests.Popup<ConfirmPopup>().Header.text);
		FriendsTests.Close<ConfirmPopup>();
		TestGame.Click("SendGift");
		Assert.Equal("Jun", FriendsTests.Popup<SendGiftPopup>().FriendNameLabel.text);
		FriendsTests.Close<SendGiftPopup>();
		TestGame.Click("RequestGift");
		PlayerLoop.Run(1f);
		// RequestGift records an "ask" from the player's uid to id "7" and then shows a
		// SmallItemPopup.
		Assert.Contains((Auth.currentAuth.uid, "7", "ask"), server.gifts);
		FriendsTests.Close<SmallItemPopup>();
		Assert.False(IngamePopup.PopupsShown());
		// With FriendProfilePopup missing from shippedPopups, showing the profile shows nothing.
		// The type is put back before the test ends.
		PrefabLibrary.shippedPopups.Remove(typeof(FriendProfilePopup));
		FriendProfilePopup.ShowFriendProfilePopup(jun);
		Assert.False(IngamePopup.PopupsShown());
		PrefabLibrary.shippedPopups.Add(typeof(FriendProfilePopup));
		TestGame.NoErrors();
	}

	[Fact]
	public void SendGiftSendsNowThenWaitsOnTheTimer()
	{
		GameServer server = FriendsTests.Start(PartnerKind.Kakao, true);
		// A null friend is shown under the name "Secret".
		SendGiftPopup.ShowPopup(null);
		Assert.Equal("Secret", FriendsTests.Popup<SendGiftPopup>().FriendNameLabel.text);
		FriendsTests.Close<SendGiftPopup>();
		SendGiftPopup.ShowPopup(Friends.GetFriends()[0]);
		PlayerLoop.Run(1f);
		// Sending records a "life" gift to id "7" and then shows GiftSentPopup.
		TestGame.Click("SendGiftButton");
		PlayerLoop.Run(1f);
		Assert.Contains((Auth.currentAuth.uid, "7", "life"), server.gifts);
		FriendsTests.Close<GiftSentPopup>();
		Assert.False(IngamePopup.PopupsShown());
		// A second send within the timer shows GiftNotSentTimerPopup instead. Its label reads a
		// full 24 hours, or a few seconds less, because of the loop seconds that have run since
		// the first send.
		SendGiftPopup.ShowPopup(Friends.GetFriends()[0]);
		PlayerLoop.Run(1f);
		Assert.True(FriendsTests.Shown<GiftNotSentTimerPopup>());
		Assert.Matches("^(24:00:00|23:59:5.)$", FriendsTests.Popup<GiftNotSentTimerPopup>().timer.GetComponent<UILabel>().text);
		// Setting the gifts_sent pref to "0" closes the timer popup within a second of loop.
		PlayerPrefs.SetString("gifts_sent", "0");
		PlayerLoop.Run(1f);
		Assert.False(IngamePopup.PopupsShown());
		// A mass gift to all friends ends in MultipleGiftSentPopup.
		SendMassGiftPopup.SendGifts(Friends.GetFriends());
		PlayerLoop.Run(1f);
		Assert.True(FriendsTests.Shown<MultipleGiftSentPopup>());
		TestGame.NoErrors("Sending gift to null?!");
	}

	[Fact]
	public void GiftsThatCannotBeSentLeadToInvitingFriends()
	{
		FriendsTests.Start(PartnerKind.Kakao);
		// A FriendInfo with nothing filled in cannot be gifted. Clicking inviteButton closes
		// GiftNotSentInvitePopup and shows InviteFriendsSimplePopup, and a second click there
		// opens InviteFriendsPopup.
		SendGiftPopup.ShowPopup(new FriendInfo());
		PlayerLoop.Run(1f);
		TestGame.Click("inviteButton");
		PlayerLoop.Run(1f);
		Assert.False(FriendsTests.Shown<GiftNotSentInvitePopup>());
		Assert.True(FriendsTests.Shown<InviteFriendsSimplePopup>());
		TestGame.Click("inviteButton");
		Assert.True(FriendsTests.Shown<InviteFriendsPopup>());
		FriendsTests.Close<InviteFriendsPopup>();
		FriendsTests.Close<InviteFriendsSimplePopup>();
		// Asked again, the simple invite popup is skipped and InviteFriendsPopup is shown straight
		// away.
		InviteFriendsSimplePopup.ShowPopup();
		Assert.True(FriendsTests.Shown<InviteFriendsPopup>() && !FriendsTests.Shown<InviteFriendsSimplePopup>());
		TestGame.NoErrors();
		// On the Play Store partner, asking for the invite popup shows nothing.
		FriendsTests.Start(PartnerKind.PlaystoreAndroid);
		InviteFriendsSimplePopup.ShowPopup();
		Assert.False(IngamePopup.PopupsShown());
	}

	[Fact]
	public void GiftCardCodeGoesToTheServerAndItsAnswerIsShown()
	{
		GameServer server = FriendsTests.Start(PartnerKind.PlaystoreAndroid);
		// The code "Ab 12" is worth 30 rubies. The first use adds the 30, closes the popup and
		// shows a SmallItemPopup. The second use shows the GiftCardUsed text and leaves the rubies
		// unchanged.
		server.AddGiftCard("Ab 12", 30);
		int rubies = Wealth.Get(WealthType.RUBIES);
		GiftCardPopup.ShowPopup();
		FriendsTests.Popup<GiftCardPopup>().message.value = "Ab 12";
		TestGame.Click("ActivateGiftCard");
		PlayerLoop.Run(1f);
		Assert.False(FriendsTests.Shown<GiftCardPopup>());
		Assert.Equal(rubies + 30, Wealth.Get(WealthType.RUBIES));
		Assert.True(FriendsTests.Shown<SmallItemPopup>());
		FriendsTests.Close<SmallItemPopup>();
		GiftCardPopup.ShowPopup();
		FriendsTests.Popup<GiftCardPopup>().message.value = "Ab 12";
		TestGame.Click("ActivateGiftCard");
		PlayerLoop.Run(1f);
		Assert.False(FriendsTests.Shown<GiftCardPopup>());
		Assert.Equal(Localization.Get("GiftCardUsed"), FriendsTests.Popup<ConfirmPopup>().Header.text);
		Assert.Equal(rubies + 30, Wealth.Get(WealthType.RUBIES));
		TestGame.NoErrors();
	}

	[Fact]
	public void ReportBugSendsTheTypedTextAndCopiesTheUid()
	{
		GameServer server = FriendsTests.Start(PartnerKind.PlaystoreAndroid);
		// The popup shows the player's uid, and CopyUid puts it on NGUITools.clipboard. SendReport
		// closes the popup, and the server's first support event holds the typed message and the
		// uid.
		ReportBugPopup.ShowPopup();
		ReportBugPopup popup = FriendsTests.Popup<ReportBugPopup>();
		Assert.Equal(Auth.currentAuth.uid, popup.myUid.text);
		TestGame.Click("CopyUid");
		Assert.Equal(Auth.currentAuth.uid, NGUITools.clipboard);
		popup.message.value = "Level 3 freezes";
		TestGame.Click("SendReport");
		PlayerLoop.Run(1f);
		Assert.False(popup.gameObject.activeSelf);
		Assert.Equal("Level 3 freezes", (string)server.supportEvents[0]["message"]);
		Assert.Equal(Auth.currentAuth.uid, (string)server.supportEvents[0]["uid"]);
		TestGame.NoErrors();
	}
}
