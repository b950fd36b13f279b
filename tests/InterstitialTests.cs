/*
 * Exercises the interstitial house ad against a local banner server that records each request URL
 * in order. Each test starts the game through StartGame, which can mark the run as a later one,
 * then builds the ad with Show. Show lets the player loop run so the ad can make its requests. The
 * assertions read the server log, player prefs, Time.timeScale and the ad's own fields to check
 * which request and outcome each run and setting leads to.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class InterstitialTests
{
	/// <summary>
	/// The vginstsecondtime flag is written after a second of loop time and after the server
	/// registers, so only the interstitial that Show builds next sees it.
	/// </summary>
	private static BannerServer StartGame(bool secondRun)
	{
		TestGame.Start();
		PlayerLoop.Run(1f);
		BannerServer server = new BannerServer();
		server.Register();
		if (secondRun)
		{
			PlayerPrefs.SetInt("vginstsecondtime", 1);
		}
		return server;
	}

	/// <summary>
	/// The canvas, texture, label and material are wired by hand before 0.2 seconds of loop time,
	/// which is when the ad requests, shows or destroys itself; a destroyed ad then compares equal
	/// to null.
	/// </summary>
	private static VgInterstitialNGUI Show()
	{
		VgInterstitialNGUI ad = new GameObject("Interstitial").AddComponent<VgInterstitialNGUI>();
		ad.instcanvas = new GameObject("Canvas");
		ad.instcanvas.transform.parent = ad.transform;
		ad.uiTexture = ad.instcanvas.AddComponent<UITexture>();
		ad.bonusTextLabel = ad.instcanvas.AddComponent<UILabel>();
		ad.tempmat = new Material(Shader.Find("Unlit/Texture"));
		PlayerLoop.Run(0.2f);
		return ad;
	}

	/// <summary>
	/// Whole seconds since the Unix epoch in UTC, used to bound the stored show timeout.
	/// </summary>
	private static int Now()
	{
		return (int)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
	}

	[Fact]
	public void DestroysItselfWhenHouseAdsAreOff()
	{
		BannerServer server = InterstitialTests.StartGame(true);
		// Owning NO_ADS makes the ad destroy itself before sending anything, so the server log
		// stays empty.
		Wealth.Add(WealthType.NO_ADS, 1);
		Assert.True(InterstitialTests.Show() == null);
		Assert.Empty(server.received);
		TestGame.NoErrors();
	}

	[Fact]
	public void FirstRunOnlySendsTheInstallCheckAndCloses()
	{
		BannerServer server = InterstitialTests.StartGame(false);
		VgInterstitialNGUI ad = InterstitialTests.Show();
		// A first run sends exactly one request, the install check with the bundle id, and sets
		// vginstsecondtime so the next run shows a banner.
		Assert.Single(server.received);
		Assert.Contains("/loadbanner.php?installcheck=1&", server.received[0]);
		Assert.Contains("bid=com.example.puzzle", server.received[0]);
		Assert.Equal(1, PlayerPrefs.GetInt("vginstsecondtime"));
		Assert.True(ad == null);
		TestGame.NoErrors();
	}

	[Fact]
	public void LaterRunShowsTheBannerAndClickOpensItsLinkAndCloses()
	{
		BannerServer server = InterstitialTests.StartGame(true);
		VgInterstitialNGUI ad = InterstitialTests.Show();
		Assert.Contains("/loadbanner.php?load=0&spotid=1&", server.received[0]);
		Assert.True(ad.instcanvas.activeSelf);
		// A timeScale of 0 pauses gameplay while the banner is up, and the click below must bring
		// it back to 1.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(300, ad.uiTexture.material.mainTexture.width);
		Assert.Contains("5 [ruby]", ad.bonusTextLabel.text);
		Assert.Contains(server.received, u => u.Contains("impressieok=1&spotid=1&adid=1&"));
		// The timeout lies about an hour ahead; the 10-second window absorbs the time between
		// storing it and reading the clock here.
		Assert.InRange(PlayerPrefs.GetInt("vginstshowtimeout"), InterstitialTests.Now() + 3590, InterstitialTests.Now() + 3600);
		// The shown flag key is vgBannerShown followed by the advertised package name.
		Assert.Equal(1, PlayerPrefs.GetInt("vgBannerShowncom.example.othergame"));

		ad.Clicked();
		PlayerLoop.Run(0.2f);
		Assert.Contains(server.received, u => u.Contains("clicked=1&spotid=1&adid=1&"));
		Assert.Equal(new List<string> { "market://details?id=com.example.othergame" }, Application.openedUrls);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(ad == null);
		TestGame.NoErrors();
	}

	[Fact]
	public void InstalledAppGivesTheRubyBonusOnceAndZeroEndsWithTheInstallCheck()
	{
		BannerServer server = InterstitialTests.StartGame(true);
		// With the advertised package installed and already marked as shown, the ad pays 5 rubies
		// and records this under vgBannerGiven plus the package name.
		AndroidJavaObject.installedPackages.Add("com.example.othergame");
		PlayerPrefs.SetInt("vgBannerShowncom.example.othergame", 1);
		int rubies = Wealth.Get(WealthType.RUBIES);
		VgInterstitialNGUI ad = InterstitialTests.Show();
		Assert.Equal(rubies + 5, Wealth.Get(WealthType.RUBIES));
		Assert.Equal(1, PlayerPrefs.GetInt("vgBannerGivencom.example.othergame"));
		PlayerLoop.Run(1.2f);
		Assert.Contains(server.received, u => u.Contains("load=1&"));
		// After the bonus, the last request is another install check and the ad closes.
		Assert.Contains("installcheck=1&", server.received[server.received.Count - 1]);
		Assert.True(ad == null);

		// A second ad with the same prefs must not pay again, so the total stays at rubies + 5.
		InterstitialTests.Show();
		PlayerLoop.Run(1.2f);
		Assert.Equal(rubies + 5, Wealth.Get(WealthType.RUBIES));
		TestGame.NoErrors();
	}

	[Fact]
	public void OrientationSetsTheBannerSize()
	{
		InterstitialTests.StartGame(false);
		UITexture landscape = InterstitialTests.Show().uiTexture;
		// The first texture is sized in the default landscape screen; switching to a 720x1280
		// portrait screen swaps it from 1024x600 to 600x1024.
		Screen.width = 720;
		Screen.height = 1280;
		Screen.orientation = ScreenOrientation.Portrait;
		UITexture portrait = InterstitialTests.Show().uiTexture;
		Assert.Equal(new[] { 1024, 600, 600, 1024 }, new[] { landscape.width, landscape.height, portrait.width, portrait.height });
		TestGame.NoErrors();
	}
}
