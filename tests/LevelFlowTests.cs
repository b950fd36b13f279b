/*
 * Drives in-level popups through pausing, losing, running out of moves, tutorials and
 * confirmations. Level starts the test game, loads the map-or-game scene and adds a GameLogic.
 * Popup returns the preloaded instance of a popup type, so a test can keep a reference and read it
 * after later shows. ShownFor advances frames until a popup deactivates, and Press sends OnClick
 * and runs one frame. Several tests take a type out of PrefabLibrary.shippedPopups to reach a
 * fallback path, and then pass the message that path logs to TestGame.NoErrors.
 */
using System.Linq;
using Xunit;
using UnityEngine;

public class LevelFlowTests
{
	private static GameLogic Level()
	{
		TestGame.Start();
		ScenesLogic.LoadMapOrGame();
		PlayerLoop.Run(0.5f);
		return new GameObject("GameLogic").AddComponent<GameLogic>();
	}

	private static T Popup<T>() where T : IngamePopup
	{
		return (T)PrefabLibrary.GetPreloadedPopup(typeof(T));
	}

	/// <summary>
	/// Time is measured from this call, not from when the popup opened; callers compare it to one
	/// decimal place.
	/// </summary>
	private static float ShownFor(IngamePopup popup)
	{
		float start = Time.time;
		while (popup.gameObject.activeSelf)
		{
			PlayerLoop.Frame();
		}
		return Time.time - start;
	}

	private static void Press(Component button)
	{
		button.SendMessage("OnClick");
		PlayerLoop.Frame();
	}

	[Fact]
	public void PauseShowsTargetAndUnitAndToMenuLosesThenQuitsToTheWorldMap()
	{
		GameLogic game = Level();
		// Registers Troll and Goblin sprites; the pause popup for the current level is expected to
		// show Goblin.
		new GameObject("Versus").AddComponent<VersusImages>().small.AddRange(new[] { new Sprite { name = "Troll" }, new Sprite { name = "Goblin" } });
		LevelPausePopup pause = Popup<LevelPausePopup>();
		TweenPosition slide = pause.unitTexture.gameObject.AddComponent<TweenPosition>();
		LevelPausePopup.ShowPopup(The.level);
		PlayerLoop.Run(1.5f);
		Assert.Equal("Score 100 points", pause.missionLabel.text);
		Assert.Equal("Goblin", pause.unitTexture.sprite2D.name);
		// The slide tween is finished after the first show, and showing again restarts it from
		// factor 0.
		Assert.False(slide.enabled);
		LevelPausePopup.CloseInstance();
		// Closing the pause popup takes about 0.3 seconds.
		Assert.Equal(0.3f, ShownFor(pause), 1);
		LevelPausePopup.ShowPopup(The.level);
		Assert.True(slide.enabled && slide.tweenFactor == 0f);
		PlayerLoop.Run(0.5f);
		TestGame.Click("ToMenu");
		// ToMenu finishes the game at once. After 3.5 seconds the pause popup is gone and the lose
		// popup is waiting, and closing it opens the world map popup.
		Assert.True(game.gameFinished);
		PlayerLoop.Run(3.5f);
		Assert.False(pause.gameObject.activeSelf);
		Press(Popup<LoseLevelPopup>().CloseButton);
		PlayerLoop.Run(0.5f);
		Assert.True(Popup<WorldMapPopup>().gameObject.activeSelf);
		TestGame.NoErrors();
	}

	[Fact]
	public void PauseRestartLosesThenReplaysTheLevel()
	{
		Level();
		LevelPausePopup.ShowPopup(The.level);
		PlayerLoop.Run(0.5f);
		// Clearing nextLevel lets the assertions prove that only closing the lose popup sets it.
		The.nextLevel = null;
		TestGame.Click("RestartLevel");
		PlayerLoop.Run(3.5f);
		// Restarting counts as a failure of Forest 1 before the lose popup even closes.
		Assert.Equal(1, ProgressLogic.GetLevelProgress(Campaign.Forest, 1).TimesFailed);
		Assert.Null(The.nextLevel);
		Press(Popup<LoseLevelPopup>().CloseButton);
		PlayerLoop.Run(0.5f);
		Assert.Same(The.level, The.nextLevel);
		TestGame.NoErrors();
	}

	[Fact]
	public void LosingShowsTheLifeGoingThenTheLoseLevelPopupWithReplay()
	{
		GameLogic game = Level();
		LevelPausePopup.ShowPopup(The.level);
		// Losing while paused shows 5 lives and the reason text. The pause popup is gone by 1.3
		// seconds while the -1 label is still transparent; by 1.5 seconds lives read 4 and the -1
		// is fading in.
		game.Lose(LostCondition.OutOfMoves, null);
		LiveLostPopup lost = Popup<LiveLostPopup>();
		Assert.Equal("Lives: 5", lost.livesLabel.text);
		Assert.Equal("Out of moves!", lost.loseTextLabel.text);
		PlayerLoop.Run(1.3f);
		Assert.False(Popup<LevelPausePopup>().gameObject.activeSelf);
		Assert.Equal(0f, lost.minusLiveAnim.alpha);
		PlayerLoop.Run(0.2f);
		Assert.Equal("Lives: 4", lost.livesLabel.text);
		Assert.Equal("-1", lost.minusLiveAnim.text);
		Assert.True(lost.minusLiveAnim.alpha > 0f);
		Assert.Equal(1.5f, ShownFor(lost), 1);
		TestGame.Click("replayButton");
		Assert.Same(The.level, The.nextLevel);
		TestGame.NoErrors();
	}

	[Fact]
	public void LiveLostFollowsPremiumBotLoseTextLivesAndAMissingPopup()
	{
		Level();
		LiveLostPopup lost = Popup<LiveLostPopup>();
		// Premium shows infinite lives and -0, and with bot on the popup lasts about 1.8 seconds.
		// The callback runs only after the lose popup that follows has closed.
		Wealth.Add(WealthType.PREMIUM, 1);
		GlobalSetup.bot = true;
		bool closed = false;
		LiveLostPopup.ShowPopup(LostCondition.OutOfTime, () => closed = true);
		Assert.Equal("-0", lost.minusLiveAnim.text);
		Assert.Equal("Lives: ∞", lost.livesLabel.text);
		Assert.Equal(1.8f, ShownFor(lost), 1);
		Press(Popup<LoseLevelPopup>().CloseButton);
		PlayerLoop.Run(0.5f);
		Assert.True(closed);
		// Without premium and with five lives taken away, the popup lasts about 2.3 seconds even
		// with no lose text label. The lose popup hides replay, and closing it goes to the world
		// map.
		Wealth.Add(WealthType.PREMIUM, -1);
		Wealth.Add(WealthType.LIVES, -5);
		GlobalSetup.bot = false;
		lost.loseTextLabel = null;
		LiveLostPopup.ShowPopup(LostCondition.OutOfMoves);
		Assert.Equal(2.3f, ShownFor(lost), 1);
		Assert.False(Popup<LoseLevelPopup>().replayButton.gameObject.activeSelf);
		Press(Popup<LoseLevelPopup>().CloseButton);
		PlayerLoop.Run(0.5f);
		Assert.True(Popup<WorldMapPopup>().gameObject.activeSelf);
		// With the popup type no longer shipped, ShowPopup runs the callback at once and logs the
		// loss reason, lives and VIP state.
		PrefabLibrary.shippedPopups.Remove(typeof(LiveLostPopup));
		closed = false;
		LiveLostPopup.ShowPopup(LostCondition.Defeated, 0, false, () => closed = true);
		Assert.True(closed);
		TestGame.NoErrors("LiveLostPopup is null, while losing: Defeated - Lives: 0 VIP:False");
	}

	[Fact]
	public void MovesPanelShowsMovesLeftProgressAndWarningAndOpensAddMoves()
	{
		GameLogic game = Level();
		MovesPanel panel = new GameObject("MovesPanel").AddComponent<MovesPanel>();
		panel.leftMoves = new GameObject("LeftMoves").AddComponent<UILabel>();
		panel.progress = new GameObject("Progress").AddComponent<UISprite>();
		panel.WarningObject = new GameObject("Warning").AddComponent<UISprite>();
		panel.WarningObject.transform.parent = panel.transform;
		panel.WarningParticles = panel.gameObject.AddComponent<ParticleSystem>();
		panel.WarnWhenMoves = 3;
		panel.AdditionalMovesKoef = 2;
		// With limit 20, koef 2 and 10 moves left, simple mode shows "8" and the bar tweens to
		// 0.5, which is 10 of 20.
		panel.SetLimit(20);
		game.LeftMoves = 10;
		panel.Sync();
		Assert.Equal("8", panel.leftMoves.text);
		PlayerLoop.Run(0.3f);
		Assert.Equal(0.5f, panel.progress.GetComponent<TweenSliderValue>().value, 3);
		Assert.Equal(0, panel.WarningParticles.emitted);
		panel.simple = false;
		// One move left is below WarnWhenMoves, so a non-simple panel shows "0/10", emits
		// particles once and adds a warning child that is gone after 0.6 seconds.
		game.LeftMoves = 1;
		panel.Sync();
		Assert.Equal("0/10", panel.leftMoves.text);
		Assert.Equal(1, panel.WarningParticles.emitted);
		Assert.Equal(2, panel.transform.childCount);
		PlayerLoop.Run(0.6f);
		Assert.Equal(1, panel.transform.childCount);
		// Once the game is finished, Sync emits no further warning, and clicking the panel opens
		// the add-moves spell.
		game.gameFinished = true;
		panel.Sync();
		Assert.Equal(1, panel.WarningParticles.emitted);
		TestGame.Click("MovesPanel");
		SpellPopup spell = Popup<SpellPopup>();
		Assert.True(spell.gameObject.activeSelf);
		Assert.Equal(Localization.Get("SpellAddMoves"), spell.spellLabel.text);
		TestGame.NoErrors();
	}

	[Fact]
	public void TutorialShowsReplacesMovesInAndClosesOrAnswersFalseWithoutAPrefab()
	{
		TestGame.Start();
		// Pivot Top places the panel border at y 300, and a position of -1000 places it at -300.
		Assert.True(TutorialScreen.ShowPopup(TutorialKind.Moves, UIWidget.Pivot.Top));
		TutorialScreen first = TutorialScreen.popup;
		Assert.Equal("Match three or more to score. Watch your moves!", first.GetComponentInChildren<UILabel>().text);
		Assert.Same(GuiBase.GetPopupParent().transform, first.transform.parent);
		Assert.Equal(300f, first.GetComponentInChildren<PanelBorder>().transform.localPosition.y);
		bool closed = false;
		Assert.True(TutorialScreen.ShowPopup(TutorialKind.Stars, new Vector3(0f, -1000f, 0f), () => closed = true));
		TutorialScreen second = TutorialScreen.popup;
		Assert.Equal(-300f, second.GetComponentInChildren<PanelBorder>().transform.localPosition.y);
		Vector3 start = second.transform.localPosition;
		// The second tutorial replaces the first, which is destroyed. It holds still for two
		// frames and reaches the origin by half a second.
		PlayerLoop.Frame();
		PlayerLoop.Frame();
		Assert.Equal(start, second.transform.localPosition);
		PlayerLoop.Run(0.5f);
		Assert.Equal(Vector3.zero, second.transform.localPosition);
		Assert.True(first == null);
		// The callback runs only once the close has played out, not at the call.
		TutorialScreen.CloseTutorialPopup();
		Assert.False(closed);
		PlayerLoop.Run(0.5f);
		Assert.True(closed && second == null);
		GamePrefabs.instance.tutorialScreen = null;
		closed = false;
		// Without a tutorial prefab, ShowPopup returns false, runs the callback at once and logs
		// the missing popup.
		Assert.False(TutorialScreen.ShowPopup(TutorialKind.Lives, UIWidget.Pivot.Center, () => closed = true));
		Assert.True(closed);
		TestGame.NoErrors("Tutorial popup is missing");
	}

	[Fact]
	public void ConfirmPopupShowsTheSecondButtonOnlyWithTextAndAction()
	{
		TestGame.Start();
		ConfirmPopup confirm = Popup<ConfirmPopup>();
		confirm.CloseButton.transform.localPosition = new Vector3(100f, -50f, 0f);
		int closed = 0, acted = 0;
		// Without confirm text, the confirm button is hidden and the close button is centered at x
		// 0; the two-button form restores x 100.
		ConfirmPopup.ShowPopup("One", () => closed++);
		Assert.False(confirm.ConfirmButton.gameObject.activeSelf);
		Assert.Equal(new Vector3(0f, -50f, 0f), confirm.CloseButton.transform.localPosition);
		Press(confirm.CloseButton);
		PlayerLoop.Run(0.5f);
		ConfirmPopup.ShowPopup("Two", "Go", () => acted++, () => closed++);
		Assert.True(confirm.ConfirmButton.gameObject.activeSelf);
		Assert.Equal("Go", confirm.ConfirmLabel.text);
		Assert.Equal(new Vector3(100f, -50f, 0f), confirm.CloseButton.transform.localPosition);
		PlayerLoop.Run(0.5f);
		Press(confirm.ConfirmButton);
		PlayerLoop.Run(0.5f);
		// Confirm runs its action and closes, but not through the close callback: closed stays at
		// the 1 from the first popup.
		Assert.Equal(1, acted);
		Assert.Equal(1, closed);
		Assert.False(confirm.gameObject.activeSelf);
		TestGame.NoErrors();
	}

	[Fact]
	public void SmallItemAndCompletedGamePopupsShowOrFallBackToConfirmPopup()
	{
		TestGame.Start();
		SmallItemPopup.ShowPopup("gold-icon", "Got gold");
		Assert.Equal("gold-icon", Popup<SmallItemPopup>().PopupItem.spriteName);
		CompletedGamePopup.ShowPopup();
		// With a prefab, the completed-game popup shows the header and message as two labels;
		// without one, they are joined by a blank line into a confirm popup header.
		Assert.Equal(new[] { "Congratulations!", "You have completed all levels. New levels are coming soon!" }, Popup<CompletedGamePopup>().GetComponentsInChildren<UILabel>(false).Select(l => l.text));
		PrefabLibrary.shippedPopups.Remove(typeof(CompletedGamePopup));
		CompletedGamePopup.ShowPopup();
		ConfirmPopup confirm = Popup<ConfirmPopup>();
		Assert.Equal("Congratulations!\n\nYou have completed all levels. New levels are coming soon!", confirm.Header.text);
		PlayerLoop.Run(0.5f);
		PrefabLibrary.shippedPopups.Remove(typeof(SmallItemPopup));
		bool closed = false;
		// Without its prefab, the small item popup falls back to a confirm popup showing its text,
		// and closing that runs the callback.
		SmallItemPopup.ShowPopup("gold-icon", "Got gold", () => closed = true);
		Assert.Equal("Got gold", confirm.Header.text);
		Press(confirm.CloseButton);
		PlayerLoop.Run(0.5f);
		Assert.True(closed);
		TestGame.NoErrors("SmallItemPopup not found! Showing simple popup!");
	}

	[Fact]
	public void PopupBlockedClosesTheWaitingForSharePopupFirst()
	{
		TestGame.Start();
		// Showing the popup-blocked popup closes the waiting-for-share popup and clears its static
		// reference.
		WaitingForSharePopup.ShowPopup();
		PopupBlockedPopup.ShowPopup("Chrome");
		PlayerLoop.Run(0.5f);
		Assert.Null(WaitingForSharePopup.popup);
		Assert.False(Popup<WaitingForSharePopup>().gameObject.activeSelf);
		Assert.True(Popup<PopupBlockedPopup>().gameObject.activeSelf);
		TestGame.NoErrors();
	}

	[Fact]
	public void LevelEditorPopupButtonsLoadTheEditorAndCheckedOrUncheckedServerLevels()
	{
		GameServer server = TestGame.Reset();
		MenuScene.Build();
		LevelEditorPopup.ShowPopup();
		PlayerLoop.Run(0.5f);
		// The editor button loads the Editor scene, and the checked-level button starts a
		// RandomServerLevel game. The unchecked one asks first, and the server sees both level
		// requests with checked true and false in the body.
		TestGame.Click("LoadEditorButton");
		PlayerLoop.Run(0.2f);
		Assert.Equal((int)Scenes.Editor, Application.loadedLevel);
		TestGame.Click("LoadCheckedLevelButton");
		PlayerLoop.Run(0.3f);
		Assert.Equal(GameKind.RandomServerLevel, The.gameKind);
		Assert.Equal((int)Scenes.Game, Application.loadedLevel);
		TestGame.Click("LoadUnCheckedLevelButton");
		ConfirmPopup confirm = Popup<ConfirmPopup>();
		Assert.Equal("This level is not checked yet. Play it anyway?", confirm.Header.text);
		Assert.Equal("Play", confirm.ConfirmLabel.text);
		PlayerLoop.Run(0.5f);
		Press(confirm.ConfirmButton);
		PlayerLoop.Run(0.3f);
		Assert.Contains(server.received, r => r.path == "levels/random" && r.body.Contains("\"checked\":true"));
		Assert.Contains(server.received, r => r.path == "levels/random" && r.body.Contains("\"checked\":false"));
		TestGame.NoErrors();
	}
}
