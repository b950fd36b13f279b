/*
 * Covers the options panel: a first row of buttons plus a second level opened by the options
 * button, each button shown or hidden by platform, partner, login state and available popups. Open
 * starts the game, which returns the ConfigPanel, and clicks the options button. Add builds an
 * inactive button under the second level, lets the caller set fields, then activates it so its
 * startup sees those values. Drop swaps PrefabLibrary.shippedPopups for a copy without one type,
 * and Languages installs a new ProjectConfig with the given languages. After changing a global
 * setting, tests call ConfigPanel.Sync so the panel recomputes which buttons show and where.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class OptionsPanelTests
{
	/// <summary>
	/// Group link given to OkGroupButton instances made in the link tests.
	/// </summary>
	private const string OkUrl = "https://ok.ru/group/1";

	private static ConfigPanel Open()
	{
		ConfigPanel panel = TestGame.Start();
		TestGame.Click("OptionsButton");
		return panel;
	}

	/// <summary>
	/// Reads the button's own active flag, whether or not its parents are active.
	/// </summary>
	private static bool On(Component button)
	{
		return button.gameObject.activeSelf;
	}

	private static string Sprite(Component button)
	{
		return button.GetComponent<UISprite>().spriteName;
	}

	private static T Popup<T>() where T : IngamePopup
	{
		return (T)PrefabLibrary.GetPreloadedPopup(typeof(T));
	}

	private static void Drop(Type popup)
	{
		PrefabLibrary.shippedPopups = new HashSet<Type>(PrefabLibrary.shippedPopups.Where(t => t != popup));
	}

	private static void Languages(params Language[] languages)
	{
		The.config = new GameObject("Config").AddComponent<ProjectConfig>();
		The.config.Languages = languages.ToList();
	}

	/// <summary>
	/// T is attached after the progress bar; a fresh slider is built later to read the stored
	/// volume back.
	/// </summary>
	private static UIProgressBar Slider<T>() where T : Component
	{
		UIProgressBar slider = new GameObject("Slider").AddComponent<UIProgressBar>();
		slider.gameObject.AddComponent<T>();
		return slider;
	}

	private static T Add<T>(ConfigPanel panel, string name, Action<T> wire = null) where T : Component
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.parent = panel.optionsPanel.transform;
		go.AddComponent<UIButton>();
		go.AddComponent<UIToggle>();
		T button = go.AddComponent<T>();
		wire?.Invoke(button);
		go.SetActive(true);
		return button;
	}

	[Fact]
	public void RowsAlignInLineOrRadiallySkippingHiddenButtons()
	{
		ConfigPanel panel = TestGame.Start();
		// Default layout: exit at x 55, the small language button at (0, 205, 0) and the group
		// button at x 205.
		Assert.Equal(55f, panel.exitButton.transform.localPosition.x);
		Assert.Equal(new Vector3(0f, 205f, 0f), panel.smallLanguageButton.transform.localPosition);
		Assert.Equal(205f, panel.facebookGroupButton.transform.localPosition.x, 3);
		GlobalSetup.allowScreenShots = false;
		panel.alignHorizontal = true;
		ConfigPanel.Sync();
		// With screenshots off and horizontal alignment, help moves to (-307.5, 820, 0).
		Assert.Equal(new Vector3(-307.5f, 820f, 0f), panel.helpButton.transform.localPosition);
		panel.alignHorizontal = false;
		Application.isPlaying = false;
		panel.secondButtonList.Skip(1).ToList().ForEach(t => t.gameObject.SetActive(false));
		ConfigPanel.Sync();
		// In radial layout, hidden buttons are skipped, so the only visible second-level button
		// takes the (0, 205, 0) slot.
		Assert.Equal(new Vector3(0f, 205f, 0f), panel.secondButtonList[0].localPosition);
		TestGame.NoErrors();
	}

	[Fact]
	public void OptionsButtonOpensAndClosesTheSecondLevelWithFadeAndBlur()
	{
		ConfigPanel panel = Open();
		PlayerLoop.Run(1f);
		// Fully open means panel alpha 1, scale 1, a background fade of 0.62 and a blur of size 4
		// on the main camera.
		Assert.Equal(1f, panel.optionsPanel.GetComponent<UIPanel>().alpha);
		Assert.Equal(Vector3.one, panel.optionsPanel.transform.localScale);
		Assert.Equal(0.62f, panel.backgroundFade.GetComponent<UISprite>().alpha, 2);
		Blur blur = Camera.main.GetComponent<Blur>();
		Assert.Equal(4f, blur.blurSize);
		TestGame.Click("OptionsButton");
		// The panel stays active while it closes, is gone after 0.5 seconds and takes the blur
		// with it. Three quick clicks, an odd number, leave it open.
		Assert.True(panel.optionsPanel.activeSelf);
		PlayerLoop.Run(0.5f);
		Assert.False(panel.optionsPanel.activeSelf || On(panel.backgroundFade));
		Assert.True(blur == null);
		TestGame.Click("OptionsButton");
		TestGame.Click("OptionsButton");
		TestGame.Click("OptionsButton");
		PlayerLoop.Run(1f);
		Assert.True(panel.optionsPanel.activeSelf && On(panel.backgroundFade));
		TestGame.NoErrors();
	}

	[Fact]
	public void BackKeyClosesAPopupElseOpensTheSecondLevelElseQuits()
	{
		ConfigPanel panel = TestGame.Start();
		PlayerLoop.Run(1f);
		// Escape first closes the popups shown at startup, then opens the second level, and only
		// then requests quit.
		Assert.True(IngamePopup.PopupsShown());
		Input.PressKey(KeyCode.Escape);
		PlayerLoop.Run(1f);
		Assert.False(IngamePopup.PopupsShown() || panel.optionsPanel.activeSelf);
		Input.PressKey(KeyCode.Escape);
		PlayerLoop.Frame();
		Assert.True(panel.optionsPanel.activeSelf && !Application.quitRequested);
		Input.PressKey(KeyCode.Escape);
		PlayerLoop.Frame();
		Assert.True(Application.quitRequested);
		TestGame.NoErrors();
	}

	[Fact]
	public void EditModeGeneratesMissingButtonsAndChecksComponents()
	{
		ConfigPanel panel = TestGame.Start();
		Application.isPlaying = false;
		ExitButton exit = panel.exitButton;
		panel.helpButton = null;
		// With isPlaying false, nulling helpButton and setting GenerateAllFirstLevel rebuilds help
		// under exit's parent as entry 2 of the first list with sprite button-help. The sound
		// toggle comes back the same way as entry 14 of the second list.
		panel.GenerateAllFirstLevel = exit.transform.parent.gameObject;
		panel.checkComponents = true;
		PlayerLoop.Frame();
		panel.soundToggleButton = null;
		panel.GenerateAllSecondLevel = panel.optionsPanel;
		PlayerLoop.Frame();
		Assert.Same(exit.transform.parent, panel.helpButton.transform.parent);
		Assert.Equal("button-help", Sprite(panel.helpButton));
		Assert.Equal(panel.helpButton.transform, panel.firstButtonList[2]);
		Assert.Equal(panel.soundToggleButton.transform, panel.secondButtonList[14]);
		// checkComponents ensures that every listed button has a UIButtonScale.
		Assert.All(panel.firstButtonList.Concat(panel.secondButtonList), t => Assert.NotNull(t.GetComponent<UIButtonScale>()));
		TestGame.NoErrors();
	}

	[Fact]
	public void LanguageButtonSwitchesTwoLanguagesWithFlagAndLabels()
	{
		ConfigPanel panel = Open();
		TestGame.Click("ConfigButton");
		TestGame.Click("LanguageButton");
		// With the default two languages, the button switches to German, shows the German flag and
		// relabels the settings popup. The panel closes within a second, and a single language
		// hides the button.
		Assert.Equal(Language.German, LanguageConfig.CurrentLanguage);
		Assert.Equal("German", Sprite(panel.smallLanguageButton));
		Assert.Equal("Ton: an", Popup<SettingsPopup>().soundLabel.text);
		PlayerLoop.Run(1f);
		Assert.False(panel.optionsPanel.activeSelf);
		Languages(Language.English);
		ConfigPanel.Sync();
		Assert.False(On(panel.smallLanguageButton));
		TestGame.NoErrors();
	}

	[Fact]
	public void LanguagePickerPickSwitchesMarksAndCloses()
	{
		ConfigPanel panel = Open();
		Languages(Language.English, Language.German, Language.French);
		TestGame.Click("LanguageButton");
		LanguageButton[] buttons = Popup<LanguagePickerPopup>().grid.GetComponentsInChildren<LanguageButton>(true);
		// The picker lists languages in config order; choosing French marks only it and then
		// closes both the picker and the panel.
		Assert.Equal(new[] { "English", "German", "French" }, buttons.Select(b => b.label.text));
		TestGame.Click("French");
		Assert.Equal(Language.French, LanguageConfig.CurrentLanguage);
		Assert.Equal(new[] { false, false, true }, buttons.Select(b => b.selectedObject.activeSelf));
		PlayerLoop.Run(1f);
		Assert.False(On(Popup<LanguagePickerPopup>()) || panel.optionsPanel.activeSelf);
		TestGame.NoErrors();
	}

	[Fact]
	public void SoundAndMusicMuteAndVolumesAreKept()
	{
		ConfigPanel panel = Open();
		TestGame.Click("SoundButton");
		TestGame.Click("MusicButton");
		Assert.Equal("sound-off", Sprite(panel.soundToggleButton));
		Assert.Equal("music-off", Sprite(panel.musicToggleButton));
		Assert.Equal(1, PlayerPrefs.GetInt("SoundMuted"));
		UIProgressBar sound = Slider<GenericVolumeSlider>();
		UIProgressBar music = Slider<MusicVolumeSlider>();
		// While muted, both sliders read 0; music set to 0.3 is still stored as MusicVolume.
		Assert.Equal(0f, sound.value + music.value);
		sound.value = 0.4f;
		music.value = 0.3f;
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("MusicVolume"));
		sound.value = 0f;
		TestGame.Click("SoundButton");
		Assert.Equal("sound-on", Sprite(panel.soundToggleButton));
		// After unmuting, a new sound slider reads 0.4, not the 0 set while muted.
		Assert.Equal(0.4f, Slider<GenericVolumeSlider>().value);
		TestGame.NoErrors();
	}

	[Fact]
	public void FullscreenTogglesAndSpriteOrCheckboxFollows()
	{
		ConfigPanel panel = Open();
		// minimize shows while fullscreen. After leaving fullscreen, the sprite reads maximize
		// once the panel is reopened.
		Assert.Equal("minimize", Sprite(panel.fullscreenButton));
		TestGame.Click("FullscreenButton");
		Assert.False(Screen.fullScreen);
		TestGame.Click("OptionsButton");
		PlayerLoop.Run(1f);
		TestGame.Click("OptionsButton");
		Assert.Equal("maximize", Sprite(panel.fullscreenButton));
		UIToggle checkbox = Add<FullscreenButton>(panel, "Checkbox").GetComponent<UIToggle>();
		// The checkbox form follows fullscreen through its toggle: unchecked now, checked after
		// the click. allowFullScreen off hides the button.
		Assert.False(checkbox.value);
		TestGame.Click("Checkbox");
		Assert.True(Screen.fullScreen && checkbox.value);
		GlobalSetup.allowFullScreen = false;
		ConfigPanel.Sync();
		Assert.False(On(panel.fullscreenButton));
		TestGame.NoErrors();
	}

	[Fact]
	public void ScreenshotHidesTheSecondLevelAndWritesTheCapture()
	{
		ConfigPanel panel = Open();
		string[] before = Directory.GetFiles(".", "Screenshot_*.png");
		TestGame.Click("ScreenshotButton");
		Assert.False(panel.optionsPanel.activeSelf);
		// The capture is the only new Screenshot_*.png in the working directory and is deleted
		// here.
		File.Delete(Assert.Single(Directory.GetFiles(".", "Screenshot_*.png").Except(before)));
		GlobalSetup.allowScreenShots = false;
		ConfigPanel.Sync();
		Assert.False(On(panel.screenshotButton));
		TestGame.NoErrors();
	}

	[Fact]
	public void ShortcutsCheckboxSetsShowShortcuts()
	{
		ConfigPanel panel = Open();
		Add<ToggleShortcutsButton>(panel, "Shortcuts");
		TestGame.Click("Shortcuts");
		Assert.True(GuiBase.ShowShortcuts);
		TestGame.Click("Shortcuts");
		Assert.False(GuiBase.ShowShortcuts);
		GlobalSetup.allowShortCuts = false;
		// With shortcuts not allowed, a new toggle deactivates itself when activated.
		Assert.False(On(Add<ToggleShortcutsButton>(panel, "Hidden")));
		TestGame.NoErrors();
	}

	[Fact]
	public void LinkButtonsOpenTheirUrls()
	{
		ConfigPanel panel = Open();
		TestGame.Click("MoreGamesButton");
		TestGame.Click("FacebookGroupButton");
		PartnerSetup.partner = PartnerKind.Ok;
		Add<OkGroupButton>(panel, "OkGroup", b => b.okGroupUrl = OkUrl);
		TestGame.Click("OkGroup");
		// URLs are recorded in click order.
		Assert.Equal(new[] { "market://search?q=pub:Puzzle+Games+-+WelbeVel", "https://www.facebook.com/SampleStudioPage", OkUrl }, Application.openedUrls);
		TestGame.NoErrors();
	}

	[Fact]
	public void LinkButtonsFollowPartnerUrlPlatformAndScene()
	{
		ConfigPanel panel = Open();
		OkGroupButton ok = Add<OkGroupButton>(panel, "OkGroup", b => b.okGroupUrl = OkUrl);
		// Under a non-Ok partner, both Ok group buttons are hidden.
		Assert.False(On(ok) || On(panel.okGroupButton));
		PartnerSetup.partner = PartnerKind.OkAndroid;
		LoginButtons.ChangeLoginState();
		ConfigPanel.Sync();
		// Under OkAndroid, the added Ok button and the group button show, while the panel's own Ok
		// button and more games hide. Windows hides the group button, and iPhone in the Game scene
		// hides it and the Ok button.
		Assert.True(On(ok) && On(panel.facebookGroupButton));
		Assert.False(On(panel.okGroupButton) || On(panel.moreGamesButton));
		Application.platform = RuntimePlatform.WindowsPlayer;
		LoginButtons.ChangeLoginState();
		Assert.False(On(panel.facebookGroupButton));
		Application.platform = RuntimePlatform.IPhonePlayer;
		Application.loadedLevel = (int)Scenes.Game;
		LoginButtons.ChangeLoginState();
		Assert.False(On(panel.facebookGroupButton) || On(ok));
		TestGame.NoErrors();
	}

	[Fact]
	public void RateAndHelpOpenTheirPopupsOnlyWhereTheyExist()
	{
		ConfigPanel panel = Open();
		TestGame.Click("RateGameButton");
		TestGame.Click("HelpButton");
		Assert.Equal("Do you like the game? Please rate it!", Popup<RateGamePopup>().rateText.text);
		Assert.True(On(Popup<RateGamePopup>()) && On(Popup<TutorialPopup>()));
		Drop(typeof(RateGamePopup));
		Drop(typeof(TutorialPopup));
		ConfigPanel.Sync();
		// Once their popup types are dropped, the rate and help buttons hide on Sync.
		Assert.False(On(panel.rateGameButton) || On(panel.helpButton));
		TestGame.NoErrors();
	}

	[Fact]
	public void LeaderboardsAndAchievementsOpenTheUiWhenEnabled()
	{
		ConfigPanel panel = Open();
		TestGame.Click("LeaderboardsButton");
		TestGame.Click("AchievementsButton");
		// Each of the two buttons opens the leaderboard UI once. After the local user is replaced
		// with a new LocalUser, both hide.
		Assert.Equal(2, Social.leaderboardUIShown);
		Social.localUser = new UnityEngine.SocialPlatforms.LocalUser();
		ConfigPanel.Sync();
		Assert.False(On(panel.leaderboardsButton) || On(panel.achievementsButton));
		TestGame.NoErrors();
	}

	[Fact]
	public void SettingsOpenWithTheirFallbacks()
	{
		ConfigPanel panel = Open();
		SettingsPopup menu = Popup<MenuSettingsPopup>(), settings = Popup<SettingsPopup>();
		TestGame.Click("ConfigButton");
		Assert.Equal("Sound: on", settings.soundLabel.text);
		settings.Close();
		PlayerLoop.Run(1f);
		MenuSettingsPopup.ShowPopup();
		TestGame.Click("ToggleSound");
		Assert.Equal("Sound: off", menu.soundLabel.text);
		Drop(typeof(MenuSettingsPopup));
		ConfigPanel.Sync();
		// Without MenuSettingsPopup, the config button stays visible, and showing the menu
		// settings opens SettingsPopup instead. The menu popup shown earlier is still active.
		Assert.True(On(panel.configButton) && On(menu) && !On(settings));
		MenuSettingsPopup.ShowPopup();
		Assert.True(On(settings));
		Drop(typeof(SettingsPopup));
		ConfigPanel.Sync();
		// With SettingsPopup dropped too, the config button hides, and showing the menu settings
		// opens the language picker.
		Assert.False(On(panel.configButton));
		MenuSettingsPopup.ShowPopup();
		KeyboardSettingsPopup.ShowPopup();
		Assert.True(On(Popup<LanguagePickerPopup>()) && On(Popup<KeyboardSettingsPopup>()));
		Drop(typeof(KeyboardSettingsPopup));
		KeyboardSettingsPopup.ShowPopup();
		// Without a keyboard settings prefab, showing it only logs the given message.
		TestGame.NoErrors("KeyboardSettingsPopup not found!");
	}

	[Fact]
	public void ExitLoadsTheMenuAsksToQuitTheMissionOrQuits()
	{
		ConfigPanel panel = TestGame.Start();
		Application.loadedLevel = (int)Scenes.WorldMap;
		WorldMapLogic map = new GameObject("Map").AddComponent<WorldMapLogic>();
		TestGame.Click("ExitButton");
		PlayerLoop.Run(2f);
		// On the world map, exit loads the menu scene within two seconds.
		Assert.Equal((int)Scenes.Menu, Application.loadedLevel);
		UnityEngine.Object.Destroy(map);
		Application.loadedLevel = (int)Scenes.Game;
		GameLogic game = new GameObject("Game").AddComponent<GameLogic>();
		The.level = CampaignLevelIndex.ConstructValidLevelIndex(Campaign.Forest, 1).GetLevelConfig();
		TestGame.Click("ExitButton");
		Assert.Equal(The.level.GetShortTargetText(), Popup<QuitMissionPopup>().missionLabel.text);
		// In a running game, exit opens the quit-mission popup with the level's short target and
		// does not quit. With no game and a life taken, it quits and makes a sendNotification
		// call.
		Assert.True(On(Popup<QuitMissionPopup>()) && panel.optionsPanel.activeSelf && !Application.quitRequested);
		UnityEngine.Object.Destroy(game);
		Wealth.TakeLife();
		TestGame.Click("ExitButton");
		Assert.True(Application.quitRequested);
		Assert.Contains(AndroidJavaObject.calls, c => c.Contains("sendNotification"));
		TestGame.NoErrors();
	}

	[Fact]
	public void TechnicalHelpShowsProgressThenEachFriendsAnswerInTurn()
	{
		GameServer server = TestGame.Reset();
		MenuScene.Build();
		PlayerLoop.Run(1f);
		server.SetLevelScore("f1", "Forest", 2, 100);
		Friends.UpdateFriends(new List<FriendInfo> { new FriendInfo { uid = "f1", name = "Ann" }, new FriendInfo { uid = "f2", name = "Bob" } });
		new GameObject("Help").AddComponent<TechnicalHelpButton>().SendMessage("OnClick");
		BigConfirmPopup popup = Popup<BigConfirmPopup>();
		Popup<SmallItemPopup>().Close();
		PlayerLoop.Run(1f);
		// The first popup lists campaign states, friend count and names, and the unlocker flag,
		// joined by CRLF.
		Assert.StartsWith("Forest=UNlocked,NotCompleted,Available,Stars=0\r\nDesert=locked,", popup.Header.text);
		Assert.EndsWith("Friends: 2\r\nAnn=f1, Bob=f2, \r\nHas unlocker: False\r\n", popup.Header.text);
		popup.Close();
		PlayerLoop.Run(1f);
		// Each close brings up the next friend's answer in list order, and after the last one no
		// popups remain.
		Assert.StartsWith("Ann\r\nGot friend info response!", popup.Header.text);
		Assert.EndsWith("next total index = 3", popup.Header.text);
		popup.Close();
		PlayerLoop.Run(1f);
		Assert.StartsWith("Bob\r\nGot friend info response!", popup.Header.text);
		popup.Close();
		PlayerLoop.Run(1f);
		Assert.False(IngamePopup.PopupsShown());
		TestGame.NoErrors();
	}
}
