/*
 * Tests ProgressLogic: unlocking levels and campaigns, star thresholds and totals, current and
 * next level, friends' scores, gold and artifacts, and the server and save side effects of
 * finishing a level. Complete scores a level at exactly the threshold for a given star count, so
 * each test builds progress level by level. Start also runs the loop for a second so that the
 * login against GameServer has finished. TestGame.NoErrors checks that nothing unexpected was
 * logged.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using UnityEngine;
using Xunit;

public class ProgressTests
{
	private static LevelConfig Level(Campaign campaign, int index)
	{
		// Level indices start at 1 here; Forest 1 is the campaign's first level.
		return CampaignConfig.GetCampaign(campaign).GetLevelByIndex(index, true);
	}

	private static void Complete(Campaign campaign, int index, int stars)
	{
		The.level = Level(campaign, index);
		// The score is the level's threshold for that star count; for Forest 1, two stars means
		// 200 and three means 300.
		ProgressLogic.SetLevelCompleted(campaign, index, The.level.GetNeededScoreFor(stars));
	}

	private static void CompleteCampaign(Campaign campaign, int stars)
	{
		// Runs from 1 to LevelCount inclusive, completing every level at the same star count.
		for (int i = 1; i <= CampaignConfig.GetCampaign(campaign).LevelCount; i++)
		{
			Complete(campaign, i, stars);
		}
	}

	private static GameServer Start()
	{
		GameServer server = TestGame.Reset();
		MenuScene.Build();
		PlayerLoop.Run(1f);
		return server;
	}

	[Fact]
	public void CompletingALevelUnlocksTheNextAndCompletingACampaignOpensTheOneThatRequiresIt()
	{
		TestGame.Start();
		Assert.False(ProgressLogic.IsLevelUnlocked(Level(Campaign.Forest, 2)));
		Complete(Campaign.Forest, 1, 2);
		Assert.True(ProgressLogic.IsLevelUnlocked(Level(Campaign.Forest, 2)));
		Assert.False(ProgressLogic.IsLevelUnlocked(Level(Campaign.Desert, 1)));
		CompleteCampaign(Campaign.Forest, 2);
		Assert.True(ProgressLogic.IsCampaignCompleted(Campaign.Forest));
		// Completing Forest makes Desert the highest unlocked campaign, but only its first level
		// opens.
		Assert.Equal(Campaign.Desert, ProgressLogic.GetMaxUnlockedCampaign());
		Assert.True(ProgressLogic.IsLevelUnlocked(Level(Campaign.Desert, 1)));
		Assert.False(ProgressLogic.IsLevelUnlocked(Level(Campaign.Desert, 2)));
		Assert.Equal(UnlockState.Locked, ProgressLogic.GetCampaignUnlockState(Campaign.Mountains));
		TestGame.NoErrors();
	}

	[Fact]
	public void StarsFollowTheThresholdsAndOnlyAPositiveBestScoreCompletes()
	{
		TestGame.Start();
		LevelConfig level = Level(Campaign.Forest, 1);
		// Forest 1 thresholds: 99 gives 0 stars, 100 gives 1, 299 gives 2, 300 gives 3 and 5000
		// gives 4.
		Assert.Equal(new[] { 0, 1, 2, 3, 4 }, new[] { 99f, 100f, 299f, 300f, 5000f }.Select(s => ProgressLogic.GetStars(level, s)));
		// A best score of 0 does not complete the level; after 250 then 120 the best stays 250,
		// which is two stars.
		ProgressLogic.SetLevelCompletedRaw(Campaign.Forest, 1, 0);
		Assert.False(ProgressLogic.IsLevelCompleted(level));
		ProgressLogic.SetLevelCompletedRaw(Campaign.Forest, 1, 250);
		ProgressLogic.SetLevelCompletedRaw(Campaign.Forest, 1, 120);
		Assert.True(ProgressLogic.IsLevelCompleted(level));
		Assert.Equal(250, ProgressLogic.GetLevelProgress(Campaign.Forest, 1).MaxScores);
		Assert.Equal(2, ProgressLogic.GetStarsInCampaign(Campaign.Forest));
	}

	[Fact]
	public void ACampaignWithItsRequirementsCompletedOpensByAPlayedLevelOrByStars()
	{
		TestGame.Start();
		Assert.Equal(UnlockState.Unlocked, ProgressLogic.GetCampaignUnlockState(Campaign.Forest));
		Assert.Equal(UnlockState.Locked, ProgressLogic.GetCampaignUnlockState(Campaign.Desert));
		CompleteCampaign(Campaign.Forest, 1);
		// With Forest done at one star per level, Desert's requirements are unmet, yet its first
		// level still counts as current.
		Assert.Equal(UnlockState.RequirementsNotMet, ProgressLogic.GetCampaignUnlockState(Campaign.Desert));
		Assert.Equal(UnlockState.RequirementsNotMet, ProgressLogic.GetLevelUnlockState(Level(Campaign.Desert, 1)));
		Assert.True(ProgressLogic.IsLevelCurrent(Level(Campaign.Desert, 1)));
		LevelProgress played = ProgressLogic.GetLevelProgress(Campaign.Desert, 3);
		// Any played Desert level, whether failed once or with a positive best score, opens the
		// campaign; clearing both closes it again.
		played.TimesFailed = 1;
		Assert.Equal(UnlockState.Unlocked, ProgressLogic.GetCampaignUnlockState(Campaign.Desert));
		played.TimesFailed = 0;
		played.MaxScores = 1;
		Assert.Equal(UnlockState.Unlocked, ProgressLogic.GetCampaignUnlockState(Campaign.Desert));
		played.MaxScores = 0;
		Assert.Equal(UnlockState.RequirementsNotMet, ProgressLogic.GetCampaignUnlockState(Campaign.Desert));
		// Raising Forest 1 to 400 opens Desert through stars alone.
		ProgressLogic.SetLevelCompletedRaw(Campaign.Forest, 1, 400);
		Assert.Equal(UnlockState.Unlocked, ProgressLogic.GetCampaignUnlockState(Campaign.Desert));
	}

	[Fact]
	public void CurrentNextAndIncompleteLevelsFollowTheProgressUpToTheGamesEnd()
	{
		TestGame.Start();
		LevelConfig first = Level(Campaign.Forest, 1);
		Assert.Equal("Forest #1", ProgressLogic.GetCurrentLevelAndCampaign().ToString());
		Assert.Same(first, ProgressLogic.GetNextUnlockedLevel());
		// Only the first level can skip the map on fresh progress, and null never can.
		Assert.True(ProgressLogic.CanSkipMap(first));
		Assert.False(ProgressLogic.CanSkipMap(Level(Campaign.Forest, 2)));
		Complete(Campaign.Forest, 1, 2);
		Complete(Campaign.Forest, 2, 3);
		Assert.Equal("Forest #3", ProgressLogic.GetCurrentLevelAndCampaign().ToString());
		Assert.Equal("Forest #3", ProgressLogic.GetMaxUnlockedLevelAndCampaign().ToString());
		Assert.Same(Level(Campaign.Forest, 3), ProgressLogic.GetNextUnlockedLevel());
		// Forest 1 has only two stars, so it stays the lowest incomplete unlocked level after
		// Forest 2 gets three.
		Assert.Equal("Forest #1", ProgressLogic.GetMinIncompleteUnlockedLevelAndCampaign().ToString());
		Assert.False(ProgressLogic.CanSkipMap(null));
		Assert.False(ProgressLogic.IsGameCompleted());
		foreach (Campaign campaign in CampaignSetup.Campaigns.Keys)
		{
			CompleteCampaign(campaign, 3);
		}
		Assert.True(ProgressLogic.IsGameCompleted());
		// With every campaign at three stars, the current level stays on the last one, Mountains
		// #5, and there is no next or incomplete level.
		Assert.Equal("Mountains #5", ProgressLogic.GetCurrentLevelAndCampaign().ToString());
		Assert.Null(ProgressLogic.GetNextUnlockedLevel());
		Assert.Null(ProgressLogic.GetMinIncompleteUnlockedLevelAndCampaign());
	}

	[Fact]
	public void StarTotalsAndExportedScoresCountOnlyCompletedLevels()
	{
		TestGame.Start();
		Complete(Campaign.Forest, 1, 2);
		Complete(Campaign.Forest, 2, 4);
		// A best score of 0 leaves Forest 3 incomplete, so it adds no stars or export entry.
		ProgressLogic.SetLevelCompletedRaw(Campaign.Forest, 3, 0);
		// Two stars from Forest 1 plus four from Forest 2 make 6.
		Assert.Equal(6, ProgressLogic.GetStarsInCampaign(Campaign.Forest));
		Assert.Equal(6, ProgressLogic.GetTotalStars());
		Assert.Equal(12, ProgressLogic.GetTotalStarsInCampaign(Campaign.Forest));
		Assert.Equal(15, ProgressLogic.GetMaxStarsInCampaign(Campaign.Desert));
		Assert.Equal(0, ProgressLogic.GetMaxStarsInCampaign(Campaign.None));
		LevelsStatus status = ProgressLogic.GetAllLevelScores();
		// Only completed levels are exported, with their best scores, and lastLevel is the highest
		// completed index, or 0 if none.
		Assert.Equal(new Dictionary<int, int> { { 1, 200 }, { 2, 600 } }, status.levels[Campaign.Forest].levelScores);
		Assert.Equal(2, status.levels[Campaign.Forest].lastLevel);
		Assert.Equal(0, status.levels[Campaign.Desert].lastLevel);
	}

	[Fact]
	public void FriendsScoresComeFromTheServersAnswerToTheMap()
	{
		GameServer server = Start();
		server.SetLevelScore("friend-1", "Forest", 2, 450);
		FriendInfo friend = new FriendInfo { uid = "friend-1" };
		Friends.UpdateFriends(new List<FriendInfo> { friend });
		// Friend scores stay empty until a WorldMapLogic fetches them from the server.
		Assert.Empty(ProgressLogic.GetScoreList(friend, Campaign.Forest));
		new GameObject("WorldMap").AddComponent<WorldMapLogic>();
		PlayerLoop.Run(0.5f);
		Assert.Equal(450, ProgressLogic.GetScore(friend, Level(Campaign.Forest, 2)));
		// Levels with no friend score, other campaigns and a null level all give 0.
		Assert.Equal(0, ProgressLogic.GetScore(friend, Level(Campaign.Forest, 1)));
		Assert.Equal(0, ProgressLogic.GetScore(friend, Level(Campaign.Desert, 2)));
		Assert.Equal(0, ProgressLogic.GetScore(friend, null));
		TestGame.NoErrors();
	}

	[Fact]
	public void GoldIsFiledUnderTheMaxUnlockedCampaignAndSummed()
	{
		TestGame.Start();
		ProgressLogic.AddGold(10);
		CompleteCampaign(Campaign.Forest, 2);
		// Once Forest is complete, gold is filed under Desert: 10 under Forest, 5 − 3 = 2 under
		// Desert, and 12 in total.
		ProgressLogic.AddGold(5);
		ProgressLogic.AddGold(-3);
		Assert.Equal(12, ProgressLogic.GetCurrentGold());
		// Reads the private static Gold dictionary through reflection to see how the gold is split
		// per campaign.
		Dictionary<Campaign, int> gold = (Dictionary<Campaign, int>)typeof(ProgressLogic).GetField("Gold", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
		Assert.Equal(10, gold[Campaign.Forest]);
		Assert.Equal(2, gold[Campaign.Desert]);
	}

	[Fact]
	public void ArtifactsAreKeptInTheLocalSave()
	{
		TestGame.Start();
		Assert.False(ProgressLogic.HasArtifact(ArtifactKind.UnlockerRuby));
		ProgressLogic.AddArtifact(ArtifactKind.UnlockerRuby);
		ProgressLogic.AddArtifact(ArtifactKind.UnlockerRuby);
		Assert.True(ProgressLogic.HasArtifact(ArtifactKind.UnlockerRuby));
		// Adding the same artifact twice leaves keys 0 and 1 in the saved artifacts.
		Assert.Equal(new[] { 0, 1 }, Saves.LoadProgress().Artifacts.Keys);
	}

	[Fact]
	public void CompletingALevelReturnsALifeTellsTheServerAndSaves()
	{
		GameServer server = Start();
		// The life taken here is returned when the level completes, bringing LIVES back to
		// MaxLives.
		Wealth.TakeLife();
		Complete(Campaign.Forest, 1, 3);
		PlayerLoop.Run(0.5f);
		Assert.Equal(RubySetup.MaxLives, Wealth.Get(WealthType.LIVES));
		Assert.Equal(2, ProgressLogic.GetCampaignProgress(Campaign.Forest).maxUnlockedLevelIndex);
		Assert.Contains(server.received, r => r.path == "levels/update" && r.body.Contains("\"scores\":300"));
		Assert.Equal(300, Saves.LoadProgress().ProgressByCampaign[Campaign.Forest].levelProgress[1].MaxScores);
		// The one server save holds the new best score of 300.
		Assert.Contains("\"MaxScores\":300", Assert.Single(server.saves).Value);
		TestGame.NoErrors();
	}

	[Fact]
	public void StartMaxCampaignShowsTheWorldMapPopupOfTheMaxUnlockedCampaign()
	{
		TestGame.Start();
		CompleteCampaign(Campaign.Forest, 2);
		ProgressLogic.StartMaxCampaign();
		PlayerLoop.Run(1f);
		WorldMapPopup popup = (WorldMapPopup)PrefabLibrary.GetPreloadedPopup(typeof(WorldMapPopup));
		Assert.True(popup.gameObject.activeSelf);
		Assert.Equal("Desert", popup.campaignLabel.text);
		// Desert has earned 0 of its 15 possible stars.
		Assert.Equal("0/15", popup.starsLabel.text);
		TestGame.NoErrors();
	}
}
