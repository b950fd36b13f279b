/*
 * Drives the shop popups through the running game: the gold-for-rubies screen, the gold pack
 * screen, bought stars and the VIP and premium offers. Each test starts with Begin, which builds
 * the menu scene and empties the ruby balance. It then shows a popup, lets frames run through
 * PlayerLoop and clicks objects by name. Finally it checks labels, rubies, gold and which
 * preloaded popups are active. Store purchases stay unpaid until Unibiller.AnswerPaid names the
 * product, and every test ends with TestGame.NoErrors.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ShopTests
{
	private static T Popup<T>() where T : IngamePopup
	{
		// The as cast gives null instead of throwing when the preloaded object is not a T, so a
		// wrong type shows up as a NullReferenceException at the caller.
		return PrefabLibrary.GetPreloadedPopup(typeof(T)) as T;
	}

	private static bool Shown<T>() where T : IngamePopup
	{
		// activeSelf is the object's own flag, so a popup counts as shown even under an inactive
		// parent.
		return ShopTests.Popup<T>().gameObject.activeSelf;
	}

	// The login's daily bonus gives a ruby and its notice: both are cleared before a shop test.
	private static void Begin()
	{
		TestGame.Start();
		PlayerLoop.Run(1f);
		ShopTests.Popup<SmallItemPopup>().Close();
		PlayerLoop.Run(1f);
		// Spending the whole balance leaves zero rubies, so each test's ruby counts are exactly
		// what it adds.
		Wealth.Spend(WealthType.RUBIES, Wealth.Get(WealthType.RUBIES));
	}

	private static void CloseNotice()
	{
		// The frames before the click give the notice time to open, and those after give it time
		// to close before callers check it.
		PlayerLoop.Run(1f);
		ShopTests.Popup<SmallItemPopup>().CloseButton.SendMessage("OnClick");
		PlayerLoop.Run(1f);
	}

	private static int StarsBought()
	{
		// ProgressLogic keeps this count in a private static field, so reflection reads it;
		// renaming the field makes GetField return null and this line throw.
		Dictionary<Campaign, int> bought = (Dictionary<Campaign, int>)typeof(ProgressLogic).GetField("StarsBought", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
		// A campaign with no entry counts as zero bought stars.
		return bought.TryGetValue(Campaign.Forest, out int value) ? value : 0;
	}

	[Fact]
	public void GoldScreenExchangesTheShortfallAndClosesAfterTheNotice()
	{
		ShopTests.Begin();
		Wealth.Add(WealthType.RUBIES, 5);
		ProgressLogic.AddGold(5);
		bool closed = false;
		// The callback only sets a flag, which is checked after the notice is dismissed.
		BuyGoldScreenNew.ShowPopup(30, "YouNeedMoreGoldDescr2", () => closed = true);
		PlayerLoop.Run(1f);
		BuyGoldScreenNew screen = ShopTests.Popup<BuyGoldScreenNew>();
		// With 5 gold and 30 needed, the shortfall of 25 is expected to cost 3 rubies for 30 gold,
		// which means 10 gold per ruby, rounded up.
		Assert.Equal("3 [ruby]", screen.rubyCount.text);
		Assert.Equal("30 [gold]", screen.goldCount.text);
		Assert.Equal("Exchange rubies", screen.ButtonLabel.text);
		// A shown description gives the taller window; without one the test below expects 280.
		Assert.Equal(500, screen.window.height);
		TestGame.Click("exchangeButton");
		Assert.Equal(2, Wealth.Get(WealthType.RUBIES));
		Assert.Equal(35, ProgressLogic.GetCurrentGold());
		Assert.Equal("You got 30 gold!", ShopTests.Popup<SmallItemPopup>().PopupName.text);
		ShopTests.CloseNotice();
		Assert.False(ShopTests.Shown<SmallItemPopup>());
		Assert.False(ShopTests.Shown<BuyGoldScreenNew>());
		Assert.True(closed);
		TestGame.NoErrors();
	}

	[Fact]
	public void GoldScreenBuysAtLeastOneRubyRunsOnConvertAndOpensTheShopWhenShort()
	{
		ShopTests.Begin();
		ProgressLogic.AddGold(50);
		int converted = 0;
		// The fourth argument is the convert callback; counting its calls shows it runs once and
		// only after a successful exchange.
		BuyGoldScreenNew.ShowPopup(10, null, null, () => converted++);
		PlayerLoop.Run(1f);
		BuyGoldScreenNew screen = ShopTests.Popup<BuyGoldScreenNew>();
		// Gold already covers the 10 needed, yet the screen still offers one ruby.
		Assert.Equal("1 [ruby]", screen.rubyCount.text);
		Assert.Equal("Exchange and buy", screen.ButtonLabel.text);
		Assert.Equal(280, screen.window.height);
		Assert.False(screen.descr.gameObject.activeSelf);
		TestGame.Click("exchangeButton");
		PlayerLoop.Run(1f);
		// Without rubies the click opens the ruby shop on top and leaves the gold screen open with
		// gold unchanged.
		Assert.True(ShopTests.Shown<BuyScreenNew>());
		Assert.True(ShopTests.Shown<BuyGoldScreenNew>());
		Assert.Equal(50, ProgressLogic.GetCurrentGold());
		Assert.Equal(0, converted);
		Wealth.Add(WealthType.RUBIES, 1);
		TestGame.Click("exchangeButton");
		PlayerLoop.Run(1f);
		Assert.Equal(1, converted);
		Assert.Equal(60, ProgressLogic.GetCurrentGold());
		Assert.Equal(0, Wealth.Get(WealthType.RUBIES));
		Assert.False(ShopTests.Shown<BuyGoldScreenNew>());
		Assert.False(ShopTests.Shown<SmallItemPopup>());
		TestGame.NoErrors();
	}

	[Fact]
	public void GoldPackButtonConvertsItsPackAndClosesTheScreenAfterTheNotice()
	{
		ShopTests.Begin();
		Wealth.Add(WealthType.RUBIES, 30);
		ShopTests.Popup<BuyGoldBigScreenNew>().StartAnimation();
		PlayerLoop.Run(1f);
		// One button per exchange-rate entry is expected, counting inactive buttons too.
		Assert.Equal(RubySetup.GoldExchangeRatesDict.Count, ShopTests.Popup<BuyGoldBigScreenNew>().packs.GetComponentsInChildren<BuyGoldButton>(true).Length);
		TestGame.Click("Medium");
		// The Medium pack is expected to take 25 of the 30 rubies for 275 gold.
		Assert.Equal(5, Wealth.Get(WealthType.RUBIES));
		Assert.Equal(275, ProgressLogic.GetCurrentGold());
		Assert.Equal("You got 275 gold!", ShopTests.Popup<SmallItemPopup>().PopupName.text);
		ShopTests.CloseNotice();
		Assert.False(ShopTests.Shown<BuyGoldBigScreenNew>());
		TestGame.NoErrors();
	}

	[Fact]
	public void GoldPackButtonOpensTheShopWhenShortAndRunsOnConvertOnceBought()
	{
		ShopTests.Begin();
		Wealth.Add(WealthType.RUBIES, 40);
		BuyGoldBigScreenNew screen = ShopTests.Popup<BuyGoldBigScreenNew>();
		int converted = 0;
		// onConvert is set on the preloaded screen before StartAnimation so the pack buttons can
		// run it.
		screen.onConvert = () => converted++;
		screen.StartAnimation();
		PlayerLoop.Run(1f);
		TestGame.Click("Large");
		PlayerLoop.Run(1f);
		Assert.True(ShopTests.Shown<BuyScreenNew>());
		Assert.Equal(0, ProgressLogic.GetCurrentGold());
		// The paid answer must be queued before the click, or the ruby purchase stays unpaid.
		Unibiller.AnswerPaid("rubies_small");
		TestGame.Click("rubies_small");
		PlayerLoop.Run(1f);
		// Buying rubies alone does not run onConvert; the Large pack must be clicked again.
		Assert.Equal(0, converted);
		TestGame.Click("Large");
		PlayerLoop.Run(1f);
		Assert.Equal(1, converted);
		Assert.Equal(0, Wealth.Get(WealthType.RUBIES));
		Assert.Equal(600, ProgressLogic.GetCurrentGold());
		Assert.False(ShopTests.Shown<BuyGoldBigScreenNew>());
		Assert.False(ShopTests.Shown<SmallItemPopup>());
		TestGame.NoErrors();
	}

	[Fact]
	public void BoughtStarsGiveTwoAtMostPerCompletedLevelKeepTheRestAndNeedRubies()
	{
		ShopTests.Begin();
		ProgressLogic.SetLevelCompletedRaw(Campaign.Forest, 1, 100);
		ProgressLogic.SetLevelCompletedRaw(Campaign.Forest, 2, 300);
		ProgressLogic.SetLevelCompletedRaw(Campaign.Forest, 3, 200);
		// The popup is set up before it is shown; one ruby added later is enough for the exchange.
		ShopTests.Popup<BuyStarsPopup>().SetRubies(1);
		BuyStarsPopup.ShowPopup();
		PlayerLoop.Run(1f);
		TestGame.Click("exchangeButton");
		PlayerLoop.Run(1f);
		Assert.True(ShopTests.Shown<BuyScreenNew>());
		// The first click, made with no rubies, opens the shop and leaves the stars unchanged.
		Assert.Equal(4, ProgressLogic.GetStarsInCampaign(Campaign.Forest));
		Wealth.Add(WealthType.RUBIES, 1);
		TestGame.Click("exchangeButton");
		Assert.Equal(9, ProgressLogic.GetStarsInCampaign(Campaign.Forest));
		// Level 4 was never completed and is expected to get no score from the purchase.
		Assert.Equal(0, ProgressLogic.GetLevelProgress(Campaign.Forest, 4).MaxScores);
		Assert.Equal(4, ShopTests.StarsBought());
		TestGame.NoErrors();
	}

	[Fact]
	public void VipPopupShowsThePriceAndStartsAnUnpaidPurchaseUntilTheStoreAnswersPaid()
	{
		ShopTests.Begin();
		TestGame.Click("OptionsButton");
		TestGame.Click("RemoveAdsButton");
		PlayerLoop.Run(1f);
		VipPopup popup = ShopTests.Popup<VipPopup>();
		Assert.Equal("Buy for 4.99", popup.vipButtonLabel.text);
		Assert.Equal("VIP: unlimited lives and no ads!", popup.vipTextLabel.text);
		TestGame.Click("VipButton");
		PlayerLoop.Run(1f);
		// Without a paid answer the popup still closes but no premium is granted.
		Assert.False(ShopTests.Shown<VipPopup>());
		Assert.False(Wealth.IsPremiumAccount());
		Unibiller.AnswerPaid("premium_account");
		VipPopup.ShowPopup();
		PlayerLoop.Run(1f);
		TestGame.Click("VipButton");
		Assert.True(Wealth.IsPremiumAccount());
		TestGame.NoErrors();
	}

	[Fact]
	public void VipOfferGivesWayToPremiumAndAdsUnlessNoAdsAndFallsBackToInfo()
	{
		ShopTests.Begin();
		// With this flag on, asking for the VIP popup is expected to show the premium and ads
		// popup instead.
		GlobalSetup.premiumAndAdsPopup = true;
		VipPopup.ShowPopup();
		PlayerLoop.Run(1f);
		Assert.True(ShopTests.Shown<PremiumPopup>());
		Assert.False(ShopTests.Shown<VipPopup>());
		Unibiller.AnswerPaid("no_ads");
		TestGame.Click("BuyNoAds");
		PlayerLoop.Run(1f);
		Assert.True(Wealth.IsNoAdsAccount());
		VipPopup.ShowPopup();
		PlayerLoop.Run(1f);
		// After no_ads is bought the VIP text no longer mentions ads.
		Assert.Equal("VIP: unlimited lives!", ShopTests.Popup<VipPopup>().vipTextLabel.text);
		ShopTests.Popup<VipPopup>().Close();
		PlayerLoop.Run(1f);
		GlobalSetup.vipEnabled = false;
		// With VIP disabled the request falls back to an information notice.
		VipPopup.ShowPopup();
		PlayerLoop.Run(1f);
		Assert.False(ShopTests.Shown<VipPopup>());
		Assert.Equal("You cannot get more lives now.", ShopTests.Popup<SmallItemPopup>().PopupName.text);
		TestGame.NoErrors();
	}
}
