/*
 * Tests the partner services that handle payment, login, friends and leaderboards, and the helpers
 * around them. Begin resets the test game, picks a PartnerKind and builds the menu, so
 * The.paymentService is that partner's service. Outgoing requests are checked in
 * GameServer.received, and native plugin calls are checked in AndroidJavaObject.calls.
 * FrontGooglePlus puts a GooglePlus proxy in front of the current store. The Kakao and Xiaomi
 * tests drive their adapters with SendMessage, the way the plugin would answer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;
using UnityEngine;

public class PartnerServicesTests
{
	/// <summary>
	/// Prefix of each Kakao adapter call as recorded in AndroidJavaObject.calls; a call is this
	/// prefix plus "method()".
	/// </summary>
	private const string Kakao = "com.dalderio.kakao.KakaoAdapter.";
	/// <summary>
	/// One friend with user_id "7"; replacing "7" with "8" yields a second, distinct friend.
	/// </summary>
	private const string Friend = "{\"user_id\":\"7\",\"nickname\":\"Ann\",\"profile_image_url\":\"a\"}";

	/// <summary>
	/// The partner is set before MenuScene.Build so that the payment service built with the menu
	/// belongs to that partner.
	/// </summary>
	private static GameServer Begin(PartnerKind partner)
	{
		GameServer server = TestGame.Reset();
		PartnerSetup.partner = partner;
		MenuScene.Build();
		return server;
	}

	/// <summary>
	/// Swaps Console.Out for a StringWriter while the action runs, then restores it, and returns
	/// everything written in between.
	/// </summary>
	private static string Logged(Action action)
	{
		TextWriter console = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		action();
		Console.SetOut(console);
		return log.ToString();
	}

	private static List<string> AuthUids(GameServer server)
	{
		// Parses the JSON body of each "auth/device" request and reads its "uid"; a body without a
		// uid yields null, so callers may filter those out.
		return server.received.FindAll(r => r.path == "auth/device").ConvertAll(r => (string)JsonNode.Parse(r.body)["uid"]);
	}

	/// <summary>
	/// The proxy goes on the same GameObject as the current store, wraps it, and becomes
	/// The.paymentService before Init runs. This order lets a failed sign-in inside Init hand
	/// The.paymentService back to the wrapped store.
	/// </summary>
	private static ProxyPaymentService FrontGooglePlus()
	{
		AbstractPaymentService store = The.paymentService;
		var google = store.gameObject.AddComponent(typeof(The).Assembly.GetType("GooglePlus")) as ProxyPaymentService;
		google.paymentService = store;
		The.paymentService = google;
		google.Init("x");
		return google;
	}

	private static void PlayLevel(long score)
	{
		// Forest level 3 with thresholds 10, 20 and 30, plus a fresh GameLogic whose score is the
		// value the stores publish.
		The.nextLevel = new LevelConfig(Campaign.Forest, 3, 3, "", new int[] { 10, 20, 30 });
		The.gameLogic = new GameObject("Game").AddComponent<GameLogic>();
		The.gameLogic.score.Add(score);
	}

	[Fact]
	public void FactoryCreatesEachListedServiceKeepsOrReplacesItAndLogsAnUnknownPartner()
	{
		TestGame.Reset();
		// Entry i is the service expected for (PartnerKind)i, so the order must follow the enum
		// values 0 to 5.
		Type[] types = { typeof(CheatsPaymentService), typeof(NopayPaymentService), typeof(AndroidPlayStore), typeof(The).Assembly.GetType("XiaomiPaymentService"), typeof(KakaoAndroidPlayStoreUnauthorized), typeof(KakaoPaymentService) };
		for (int i = 0; i < types.Length; i++)
		{
			PartnerSetup.partner = (PartnerKind)i;
			Assert.IsType(types[i], PaymentSystemFactory.CreatePaymentService(new GameObject(), "u"));
		}
		GameObject go = new GameObject();
		AbstractPaymentService first = PaymentSystemFactory.CreatePaymentService(go, "u");
		Assert.Same(first, PaymentSystemFactory.CreatePaymentService(go, "u"));
		// Passing true forces a new component: the first one is destroyed, so Unity's == null
		// holds for it.
		AbstractPaymentService second = PaymentSystemFactory.CreatePaymentService(go, "u", true);
		Assert.True(first == null && second == go.GetComponent<AbstractPaymentService>());
		// Ok has no payment service, so the factory returns null and logs an error.
		PartnerSetup.partner = PartnerKind.Ok;
		Assert.Contains("Error: Cannot use Ok", Logged(() => Assert.Null(PaymentSystemFactory.CreatePaymentService(new GameObject(), "u"))));
	}

	[Fact]
	public void PlayStoreSignInFailureMarksAuthReadyWithoutAsking()
	{
		GameServer server = TestGame.Reset();
		// With sign-in failing, the store still lets play start and sends nothing to the server.
		Social.authenticationSucceeds = false;
		new GameObject().AddComponent<AndroidPlayStore>().Init("x");
		PlayerLoop.Run(1f);
		Assert.True(Auth.CanPlay());
		Assert.Empty(server.received);
		TestGame.NoErrors();
	}

	[Fact]
	public void PlayStoreAuthorisesAtOnceUsesLeaderboardsAndAsksOnlyWhenSignedIn()
	{
		TestGame.Reset();
		int changes = 0;
		LoginButtons.onChangeLoginState += () => changes++;
		AndroidPlayStore store = new GameObject().AddComponent<AndroidPlayStore>();
		// There is no auth request before Auth; after Init one exists, and it is null again once
		// the server URL is cleared.
		Assert.Null(store.GetAuthRequest());
		store.Auth("x");
		Assert.True(Auth.CanPlay());
		Assert.Equal(1, changes);
		Assert.False(store.EnabledLeaderboards());
		store.Init("x");
		Assert.True(store.EnabledLeaderboards());
		// Forest level 3 maps to the leaderboard id "LEAD_FOREST3".
		store.ShowLeaderboard(Campaign.Forest, 3);
		Assert.Equal(new[] { "LEAD_FOREST3" }, GooglePlayGames.PlayGamesPlatform.Instance.shownLeaderboards);
		PlayLevel(42);
		// Only Win reports a score, here 42, as "LEAD_FOREST3:42"; LevelUp reports nothing.
		store.CallStreamPublish(new ShareObject(ShareActionTypes.LevelUp), false);
		store.CallStreamPublish(new ShareObject(ShareActionTypes.Win), false);
		Assert.Equal(new[] { "LEAD_FOREST3:42" }, Social.reportedScores);
		Assert.NotNull(store.GetAuthRequest());
		GlobalSetup.serverUrl = null;
		Assert.Null(store.GetAuthRequest());
	}

	[Fact]
	public void GooglePlusSignsInOnceSendsItsAuthStoresTheLoginAndPassesPurchasesOn()
	{
		GameServer server = Begin(PartnerKind.PlaystoreAndroid);
		// Running the loop lets the store's own login finish; clearing afterwards keeps only the
		// GooglePlus requests.
		PlayerLoop.Run(1f);
		server.received.Clear();
		// FrontGooglePlus already called Init, so this second Init checks that sign-in still
		// happens once, giving a single uid.
		FrontGooglePlus().Init("x");
		PlayerLoop.Run(1f);
		Assert.Equal(new List<string> { Social.localUser.id }, AuthUids(server));
		Assert.Contains(Social.localUser.id, PlayerPrefs.GetString("auth_info"));
		int rubies = Wealth.Get(WealthType.RUBIES);
		// Only the purchase answered by AnswerPaid is credited: +10 rubies in total, not +20.
		Payments.Purchase(PurchaseKind.rubies_small);
		Unibiller.AnswerPaid("rubies_small");
		Payments.Purchase(PurchaseKind.rubies_small);
		Assert.Equal(rubies + 10, Wealth.Get(WealthType.RUBIES));
		TestGame.NoErrors();
	}

	[Fact]
	public void GooglePlusFailureHandsPaymentsBackAndRemovesItself()
	{
		Begin(PartnerKind.PlaystoreAndroid);
		int changes = 0;
		LoginButtons.onChangeLoginState += () => changes++;
		Social.authenticationSucceeds = false;
		// Init fails inside FrontGooglePlus, so the proxy has already restored the wrapped store
		// and destroyed itself by the time it returns.
		ProxyPaymentService google = FrontGooglePlus();
		Assert.Same(google.paymentService, The.paymentService);
		Assert.True(google == null);
		Assert.Equal(1, changes);
		Assert.Empty(PlayerPrefs.GetString("auth_info"));
	}

	[Fact]
	public void GooglePlusPublishesTheCurrentScoreOnWinOnly()
	{
		Begin(PartnerKind.PlaystoreAndroid);
		ProxyPaymentService google = FrontGooglePlus();
		PlayLevel(5);
		// The saved best of 9 is ignored; Win publishes the live score of 5, and BonusDaily
		// publishes nothing.
		ProgressLogic.SetLevelCompletedRaw(Campaign.Forest, 3, 9);
		google.CallStreamPublish(new ShareObject(ShareActionTypes.BonusDaily), false);
		google.CallStreamPublish(new ShareObject(ShareActionTypes.Win), false);
		Assert.Equal(new[] { "LEAD_FOREST3:5" }, Social.reportedScores);
		Assert.Throws<ArgumentOutOfRangeException>(() => google.CallStreamPublish(new ShareObject((ShareActionTypes)99), false));
	}

	[Fact]
	public void KakaoLoginKeepsTheKakaoUidAuthorisesAndSyncsMyInfo()
	{
		GameServer server = Begin(PartnerKind.Kakao);
		Assert.Contains(Kakao + "login()", AndroidJavaObject.calls);
		// user_id comes in as a number but is stored and sent as the string "12345".
		The.paymentService.gameObject.SendMessage("OnLogin", "{\"user_id\":12345,\"nickname\":\"Kim\",\"profile_image_url\":\"p\"}");
		PlayerLoop.Run(1f);
		Assert.Equal(new List<string> { "12345" }, AuthUids(server).FindAll(uid => uid != null));
		Assert.Contains("\"12345\"", PlayerPrefs.GetString("auth_info"));
		// After login the friends list is requested and the profile name "Kim" reaches the server.
		Assert.Contains(Kakao + "receiveFriends()", AndroidJavaObject.calls);
		Assert.Equal("Kim", (string)server.profiles[Auth.currentAuth.uid]["name"]);
		TestGame.NoErrors();
	}

	[Fact]
	public void KakaoSyncsAppFriendsAndInvitesTheOthers()
	{
		GameServer server = Begin(PartnerKind.Kakao);
		// Ann (7) is an app friend; her copy (8) is only in friends_info, so it can be invited.
		string friends = "{\"app_friends_info\":[" + Friend + "],\"friends_info\":[" + Friend.Replace("7", "8") + "]}";
		// Before login, SyncFriends fills the list at once.
		The.paymentService.SyncFriends(friends);
		Assert.Equal("Ann", Friends.GetFriends()[0].name);
		The.paymentService.gameObject.SendMessage("OnLogin", "{\"user_id\":1}");
		PlayerLoop.Run(1f);
		Friends.UpdateFriends(new List<FriendInfo>());
		// After login the list stays empty until the loop runs; then Ann appears and the server
		// gets a profile for "7".
		The.paymentService.SyncFriends(friends);
		Assert.Empty(Friends.GetFriends());
		PlayerLoop.Run(1f);
		Assert.Equal("Ann", Friends.GetFriends()[0].name);
		Assert.True(server.profiles.ContainsKey("7"));
		Friends.InviteFriends();
		Assert.True(GameObject.Find("8").activeInHierarchy);
	}

	[Fact]
	public void KakaoFailureAndLogoutHandPaymentsBack()
	{
		// Both messages take the same path: the wrapped store comes back and the proxy is
		// destroyed.
		foreach (string message in new[] { "OnFailed", "Logout" })
		{
			Begin(PartnerKind.Kakao);
			ProxyPaymentService kakao = (ProxyPaymentService)The.paymentService;
			kakao.gameObject.SendMessage(message, "no");
			Assert.Same(kakao.paymentService, The.paymentService);
			Assert.True(kakao == null);
		}
		Assert.Contains(Kakao + "logout()", AndroidJavaObject.calls);
	}

	[Fact]
	public void XiaomiAuthorisesLaterSyncsFriendsAndCreditsOnlyTheSdksAnswer()
	{
		GameServer server = Begin(PartnerKind.Xiaomi);
		// Xiaomi allows play only after about 0.15 s of loop time.
		Assert.False(Auth.CanPlay());
		PlayerLoop.Run(0.15f);
		Assert.True(Auth.CanPlay());
		GameObject go = The.paymentService.gameObject;
		go.SendMessage("OnFriendsReceived", "{\"app_friends\":[" + Friend + "]}");
		Assert.Equal("Ann", Friends.GetFriends()[0].name);
		PlayerLoop.Run(1f);
		Assert.True(server.profiles.ContainsKey("7"));
		int rubies = Wealth.Get(WealthType.RUBIES);
		// The purchase only calls the adapter; rubies are credited when OnPurchase arrives.
		Payments.Purchase(PurchaseKind.rubies_small);
		Assert.Contains("com.dalderio.xiaomi.XiaomiAdapter.purchase(rubies_small)", AndroidJavaObject.calls);
		Assert.Equal(rubies, Wealth.Get(WealthType.RUBIES));
		go.SendMessage("OnPurchase", "rubies_small");
		Assert.Equal(rubies + 10, Wealth.Get(WealthType.RUBIES));
		TestGame.NoErrors();
	}

	[Fact]
	public void ReferralIsReportedToTheServer()
	{
		GameServer server = Begin(PartnerKind.PlaystoreAndroid);
		PlayerLoop.Run(1f);
		ReferralRequest.ReportRefererRequest("r");
		PlayerLoop.Run(1f);
		Assert.Equal("r", server.referrals[Auth.currentAuth.uid]);
	}

	[Fact]
	public void NotificationsCallThePluginAndSwallowItsErrors()
	{
		TestGame.Reset();
		string n = "com.dalderio.steamdefense.AndroidNotifications.Notifications.";
		Notifications.Initialize();
		// The Unix epoch plus 2 s becomes 2000 ms, and the call receives title before body.
		Notifications.ScheduleLocalNotification(Utils.UnixStartTime.AddSeconds(2), "body", "title");
		Assert.Equal(new[] { n + "initialize()", n + "sendNotification(2000, title, body)" }, AndroidJavaObject.calls);
		// With both plugin methods throwing, each failure is logged and swallowed: two "Error:
		// Exception" lines, so Split gives 3 parts.
		AndroidJavaObject.failingMethods.UnionWith(new[] { "initialize", "sendNotification" });
		string log = Logged(() => { Notifications.Initialize(); Notifications.SendNotification(1, "s", "m"); });
		Assert.Equal(3, log.Split("Error: Exception").Length);
	}
}
