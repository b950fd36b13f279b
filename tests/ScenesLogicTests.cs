/*
 * Tests ScenesLogic: scene loading through a coroutine with a progress bar, and where quitting,
 * replaying, moving to the next or previous level, and the map-or-game choice lead for each
 * GameKind. Loaded runs the loop for half a second and reads the loaded scene, so every call that
 * starts a load is followed by Loaded before the next load is started. Popups are read from
 * PrefabLibrary's preloaded instances and are shown or hidden rather than created. Expected log
 * lines are passed to TestGame.NoErrors.
 */
using System.Collections.Generic;
using Xunit;
using UnityEngine;

public class ScenesLogicTests
{
	/// <summary>
	/// Level lists are 0-based, so forest[0] is Forest #1 and forest[3] is Forest's last level.
	/// </summary>
	private static readonly List<LevelConfig> forest = CampaignSetup.Campaigns[Campaign.Forest].Levels;
	private static readonly List<LevelConfig> desert = CampaignSetup.Campaigns[Campaign.Desert].Levels;

	private static Scenes Loaded()
	{
		PlayerLoop.Run(0.5f);
		return (Scenes)Application.loadedLevel;
	}

	private static T Popup<T>() where T : IngamePopup
	{
		return (T)PrefabLibrary.GetPreloadedPopup(typeof(T));
	}

	[Fact]
	public void ScenesLoadThroughTheCoroutineOneAtATimeReportingProgress()
	{
		TestGame.Start();
		UIProgressBar bar = new GameObject("Bar").AddComponent<UIProgressBar>();
		new GameObject("MainMenuUi").AddComponent<MainMenuUi>().progressBar = bar;
		// Time.timeScale is 0 before loading to check that loading the game scene restores it to
		// 1.
		Time.timeScale = 0f;
		ScenesLogic.LoadLevel(desert[0]);
		Assert.Same(desert[0], The.nextLevel);
		PlayerLoop.Frame();
		// After one frame the bar shows 0.3.
		Assert.Equal(0.3f, bar.value, 3);
		// A load started during another is refused and logged ("Already loading"); the bar reads 0
		// here, then the game load goes on to 0.6.
		ScenesLogic.LoadMenu();
		Assert.Equal(0f, bar.value);
		PlayerLoop.Frame();
		Assert.Equal(0.6f, bar.value, 3);
		Assert.Equal(Scenes.Game, Loaded());
		Assert.Equal(1f, Time.timeScale);
		Assert.True(ScenesLogic.IsGameScene());
		ScenesLogic.LoadWorldMapScene(Campaign.Desert);
		Assert.Equal(Scenes.WorldMap, Loaded());
		Assert.True(ScenesLogic.IsWorldMapScene());
		Assert.Equal(Campaign.Desert, ScenesLogic.GetCurrentWorldmapCampaign());
		// An unknown scene name fails with the logged "Scene -1" message and does not block the
		// editor load that follows.
		ScenesLogic.LoadScene(MainMenuUi.SetProgress, Integration.instance, "Nowhere");
		ScenesLogic.LoadEditor();
		Assert.Equal(Scenes.Editor, Loaded());
		ScenesLogic.LoadMenu();
		Assert.Equal(Scenes.Menu, Loaded());
		Assert.True(ScenesLogic.IsMainMenuScene());
		TestGame.NoErrors("Already loading level 0", "Scene -1 couldn't be loaded because it has not been added to the build settings.");
	}

	[Fact]
	public void QuitGameFollowsTheGameKind()
	{
		TestGame.Start();
		new GameObject("GameLogic").AddComponent<GameLogic>();
		The.level = desert[1];
		ScenesLogic.QuitGame();
		// Outside the Game scene, quitting shows no map popup.
		Assert.False(Popup<WorldMapPopup>().gameObject.activeSelf);
		Application.loadedLevel = (int)Scenes.Game;
		// In the Game scene, quitting shows the map popup for the level's campaign, and closing it
		// goes to the menu.
		ScenesLogic.QuitGame();
		WorldMapPopup map = Popup<WorldMapPopup>();
		Assert.Equal("Desert", map.campaignLabel.text);
		PlayerLoop.Run(0.5f);
		map.CloseButton.SendMessage("OnClick");
		Assert.Equal(Scenes.Menu, Loaded());
		The.gameKind = GameKind.Editor;
		ScenesLogic.QuitGame();
		Assert.Equal(Scenes.Editor, Loaded());
		// A random server level quits to the menu and resets the kind to Campaign.
		The.gameKind = GameKind.RandomServerLevel;
		ScenesLogic.QuitGame();
		Assert.Equal(Scenes.Menu, Loaded());
		Assert.Equal(GameKind.Campaign, The.gameKind);
		// A Dev game asks for "Restart"; with no DevLevel set, confirming reloads The.level and
		// logs that fallback.
		The.gameKind = GameKind.Dev;
		ScenesLogic.QuitGame();
		ConfirmPopup confirm = Popup<ConfirmPopup>();
		Assert.Equal("Restart", confirm.ConfirmLabel.text);
		PlayerLoop.Run(0.5f);
		confirm.ConfirmButton.SendMessage("OnClick");
		Assert.Same(desert[1], The.nextLevel);
		Assert.Equal(Scenes.Game, Loaded());
		TestGame.NoErrors("DevLevel is null - using The.Level instead!");
	}

	[Fact]
	public void ReplayNextAndPrevFollowTheGameKind()
	{
		GameServer server = TestGame.Reset();
		MenuScene.Build();
		GameLogic game = new GameObject("GameLogic").AddComponent<GameLogic>();
		The.level = forest[1];
		ScenesLogic.Replay();
		Assert.Same(forest[1], The.nextLevel);
		Loaded();
		The.level = forest[3];
		// From Forest's last level, NextLevel moves on to Desert's first level.
		ScenesLogic.NextLevel();
		Assert.Same(desert[0], The.nextLevel);
		Assert.Equal(Scenes.Game, Loaded());
		ScenesLogic.PrevLevel();
		Assert.Same(forest[3], The.level);
		Loaded();
		The.gameKind = GameKind.Dev;
		// In Dev games, Replay loads DevLevel rather than The.level.
		game.DevLevel = desert[2];
		ScenesLogic.Replay();
		Assert.Same(desert[2], The.nextLevel);
		Loaded();
		The.gameKind = GameKind.Editor;
		// For Editor games, Next and Prev return to the editor, while Replay plays the game scene
		// again.
		ScenesLogic.NextLevel();
		Assert.Equal(Scenes.Editor, Loaded());
		ScenesLogic.Replay();
		Assert.Equal(Scenes.Game, Loaded());
		ScenesLogic.PrevLevel();
		Assert.Equal(Scenes.Editor, Loaded());
		The.gameKind = GameKind.RandomServerLevel;
		ServerLevels.currentLevelIsChecked = true;
		ScenesLogic.NextLevel();
		Assert.Equal(Scenes.Game, Loaded());
		ScenesLogic.PrevLevel();
		Loaded();
		// For a checked random server level, Next and Prev each report it as checked: 2 requests.
		Assert.Equal(2, server.received.FindAll(r => r.path == "levels/random" && r.body.Contains("\"checked\":true")).Count);
		TestGame.NoErrors();
	}

	[Fact]
	public void MapOrGameAndUnlockedLevelsFollowTheProgress()
	{
		TestGame.Start();
		// On fresh progress, LoadMapOrGame goes straight into Forest #1; once that level is
		// completed it shows the map popup instead.
		ScenesLogic.LoadMapOrGame();
		Assert.Same(forest[0], The.nextLevel);
		Loaded();
		ScenesLogic.LoadNextUnlockedLevel();
		Assert.Same(forest[0], The.level);
		Loaded();
		ProgressLogic.SetLevelCompletedRaw(Campaign.Forest, 1, 300);
		ScenesLogic.LoadMapOrGame();
		Assert.True(Popup<WorldMapPopup>().gameObject.activeSelf);
		foreach (CampaignConfig campaign in CampaignSetup.Campaigns.Values)
		{
			campaign.Levels.ForEach(l => ProgressLogic.SetLevelCompletedRaw(l.Campaign, l.Index, l.GetNeededScoreFor(3)));
		}
		ScenesLogic.LoadNextUnlockedLevel();
		// With every level at three stars, there is no next level and the completed-game popup is
		// shown.
		Assert.True(Popup<CompletedGamePopup>().gameObject.activeSelf);
		ProgressLogic.GetLevelProgress(Campaign.Desert, 2).MaxScores = 600;
		ScenesLogic.LoadNextUnlockedLevel();
		Assert.Same(desert[1], The.level);
		Loaded();
		// Forest 4 with best score 0 is the level LoadIncompletedLevel picks, and the logged
		// message is expected.
		ProgressLogic.GetLevelProgress(Campaign.Forest, 4).MaxScores = 0;
		ScenesLogic.LoadIncompletedLevel();
		Assert.Same(forest[3], The.level);
		TestGame.NoErrors("Should be last incompleted level with les than 3 stars:");
	}

	[Fact]
	public void EditorAndServerLevelsPlayOnAFreshSaveAndCampaignReturnsToTheMenu()
	{
		TestGame.Start();
		Progress saved = The.progress;
		ScenesLogic.LoadEditorLevel(desert[0]);
		Assert.Equal(GameKind.Editor, The.gameKind);
		// Editor and random server levels each play on a new Progress object, and
		// SetCampaignGameType brings back Campaign and the menu.
		Assert.NotSame(saved, The.progress);
		Assert.Equal(Scenes.Game, Loaded());
		saved = The.progress;
		ScenesLogic.LoadRandomServerLevel(forest[2]);
		Assert.Equal(GameKind.RandomServerLevel, The.gameKind);
		Assert.NotSame(saved, The.progress);
		Assert.Same(forest[2], The.nextLevel);
		Loaded();
		ScenesLogic.SetCampaignGameType();
		Assert.Equal(GameKind.Campaign, The.gameKind);
		Assert.NotNull(The.progress);
		Assert.Equal(Scenes.Menu, Loaded());
		TestGame.NoErrors();
	}

	[Fact]
	public void WorldMapSceneOrMenuAndTheEditorCheckFollowWhatTheBuildHolds()
	{
		TestGame.Start();
		Application.loadedLevel = (int)Scenes.Game;
		// While WorldMapPopup ships, leaving the game goes to the menu; once it is removed, the
		// WorldMap scene loads at Forest.
		ScenesLogic.LoadWorldMapSceneOrMenu();
		Assert.Equal(Scenes.Menu, Loaded());
		PrefabLibrary.shippedPopups.Remove(typeof(WorldMapPopup));
		ScenesLogic.LoadWorldMapSceneOrMenu();
		Assert.Equal(Scenes.WorldMap, Loaded());
		Assert.Equal(Campaign.Forest, ScenesLogic.GetCurrentWorldmapCampaign());
		Assert.True(ScenesLogic.CanLoadEditor());
		// The editor can load only until the scene names Menu, WorldMap and Game are all present.
		Application.sceneNames.AddRange(new[] { "Menu", "WorldMap", "Game" });
		Assert.False(ScenesLogic.CanLoadEditor());
		TestGame.NoErrors();
	}
}
