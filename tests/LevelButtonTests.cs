/*
 * Checks how level buttons on the campaign map show progress, arrange themselves, react to clicks
 * and fly animations, and how the map places friend and player avatars beside them. Map resets the
 * game, builds the menu scene and a world map holding a CampaignMapUnity, and keeps the map object
 * and the game server in static fields. Button then hangs a loader with a fully wired level button
 * under that map, so every test calls Map before Button. Tests run at least one frame after
 * creating buttons so loaders and buttons can set themselves up before their state is read.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LevelButtonTests
{
	/// <summary>
	/// Parent of each loader made by Button; replaced by every call to Map.
	/// </summary>
	private static GameObject map;

	private static GameObject Obj(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	private static T Child<T>(GameObject parent, string name) where T : Component
	{
		return Obj(parent, name).AddComponent<T>();
	}

	/// <summary>
	/// Server returned by TestGame.Reset, kept so the friends test can seed level scores.
	/// </summary>
	private static GameServer server;

	private static CampaignMapUnity Map()
	{
		server = TestGame.Reset();
		MenuScene.Build();
		PlayerLoop.Run(1f);
		GameObject root = new GameObject("WorldMap");
		root.AddComponent<WorldMapLogic>();
		CampaignMapUnity campaignMap = Child<CampaignMapUnity>(root, "CampaignMap");
		map = campaignMap.gameObject;
		return campaignMap;
	}

	/// <summary>
	/// y sets the loader's local height, which the map uses for depth and for its collider; sub is
	/// the sub-level index, 0 for a main level.
	/// </summary>
	private static LevelButtonNewNGUI Button(Campaign campaign, int level, int sub = 0, float y = 0f)
	{
		LevelButtonNewLoaderUnity loader = Child<LevelButtonNewLoaderUnity>(map, "Loader");
		loader.transform.localPosition = new Vector3(50f, y, 0f);
		loader.campaign = campaign;
		loader.levelIndex = level;
		loader.subLevelIndex = sub;
		loader.textureOnCompleted = Obj(map, "Path");
		loader.textureOnActive = Obj(map, "Glow");
		GameObject go = Obj(loader.gameObject, "LevelButton");
		go.AddComponent<UIButton>();
		go.AddComponent<BoxCollider>();
		LevelButtonNewNGUI button = go.AddComponent<LevelButtonNewNGUI>();
		button.icon = Child<UISprite>(go, "icon");
		button.levelLabel = Child<UILabel>(go, "levelLabel");
		button.stars = Child<UISprite>(go, "stars");
		button.lockedObject = Obj(go, "locked");
		button.currentGameObject = Obj(go, "current");
		loader.levelButton = button;
		return button;
	}

	/// <summary>
	/// Encodes a button as icon sprite, label text or "-", stars sprite or "-", then flags for
	/// locked, current, UIButton on or off and a disabled collider. A single string compare then
	/// covers the whole visible state.
	/// </summary>
	private static string Shown(LevelButtonNewNGUI button)
	{
		return button.icon.spriteName + " " + (button.levelLabel.gameObject.activeSelf ? button.levelLabel.text : "-") + " "
			+ (button.stars.gameObject.activeSelf ? button.stars.spriteName : "-") + (button.lockedObject.activeSelf ? " locked" : "")
			+ (button.currentGameObject.activeSelf ? " current" : "") + (button.GetComponent<UIButton>().enabled ? " on" : " off")
			+ (button.GetComponent<Collider>().enabled ? "" : " nocollider");
	}

	[Fact]
	public void EachButtonShowsItsLevelsStateAndTheCurrentOneTakesTheFocus()
	{
		CampaignMapUnity campaignMap = Map();
		The.level = CampaignConfig.GetCampaign(Campaign.Forest).Levels[0];
		// Completing Forest 1 with 250 points gives it stars-2 and makes Forest 2 the current
		// level. Desert 1 stays locked, and both the sub-level and level 5 come out hidden.
		ProgressLogic.SetLevelCompleted(Campaign.Forest, 1, 250);
		LevelButtonNewNGUI done = Button(Campaign.Forest, 1);
		LevelButtonNewNGUI current = Button(Campaign.Forest, 2, 0, 100f);
		LevelButtonNewNGUI locked = Button(Campaign.Desert, 1, 0, 200f);
		LevelButtonNewNGUI sub = Button(Campaign.Forest, 2, 1, 300f);
		LevelButtonNewNGUI missing = Button(Campaign.Forest, 5, 0, 400f);
		PlayerLoop.Frame();
		Assert.Equal("level-map-done 1 stars-2 on", Shown(done));
		Assert.Equal("level-map-current 2 - current on", Shown(current));
		Assert.Equal("level-map-locked - - locked off nocollider", Shown(locked));
		Assert.Equal("level-map-hidden - - off nocollider", Shown(sub));
		Assert.Equal("level-map-hidden - - off nocollider", Shown(missing));
		// Only the current button receives UI focus.
		Assert.Same(current.gameObject, UICamera.selectedObject);
		// A completed button shows its path texture but no glow, and the current one shows the
		// glow but no path.
		Assert.Equal(new[] { true, false, false, true }, new[] { done.textureOnCompleted.activeSelf, done.textureOnActive.activeSelf, current.textureOnCompleted.activeSelf, current.textureOnActive.activeSelf });
		// Buttons sit at x 50 with heights 0 to 400, and the map collider comes out at center (25,
		// 200, 0) and size (50, 400, 1), spanning x 0 to 50 and y 0 to 400.
		Assert.Equal(new Vector3(25f, 200f, 0f), campaignMap.mapCollider.center);
		Assert.Equal(new Vector3(50f, 400f, 1f), campaignMap.mapCollider.size);
		TestGame.NoErrors();
	}

	[Fact]
	public void TheLoaderNamesItselfSortsByHeightOnTheMiddleMapFillsMissingTexturesAndFollowsItsVisibility()
	{
		CampaignMapUnity campaignMap = Map();
		LevelButtonNewNGUI button = Button(Campaign.Desert, 3, 0, 300f);
		LevelButtonNewNGUI sub = Button(Campaign.Forest, 2, 2, 120f);
		GameObject own = new GameObject("Own");
		sub.textureOnCompleted = own;
		PlayerLoop.Frame();
		LevelButtonNewLoaderUnity loader = button.transform.parent.GetComponent<LevelButtonNewLoaderUnity>();
		// Loader names are LevelButtonLoaderUnity followed by campaign number and level, with _sub
		// appended for sub-levels; here Desert gives 2 and Forest gives 1.
		Assert.Equal("LevelButtonLoaderUnity2-3", loader.name);
		Assert.Equal("LevelButtonLoaderUnity1-2_2", sub.transform.parent.name);
		// On the default map volume, a height of 300 comes out as z 3, while the BACK volume later
		// in this test leaves z at 0.
		Assert.Equal(new Vector3(50f, 300f, 3f), loader.transform.localPosition);
		// A button whose texture field is empty takes the loader's object, while one set
		// beforehand, like own, is kept.
		Assert.Same(loader.textureOnCompleted, button.textureOnCompleted);
		Assert.Same(own, sub.textureOnCompleted);
		Assert.Same(sub.transform.parent.GetComponent<LevelButtonNewLoaderUnity>().textureOnActive, sub.textureOnActive);
		// The loader's visibility messages switch the button's active state.
		loader.SendMessage("OnBecameInvisible");
		Assert.False(button.gameObject.activeSelf);
		loader.SendMessage("OnBecameVisible");
		Assert.True(button.gameObject.activeSelf);
		campaignMap.mapVolume = CampaignMapUnity.MapVolume.BACK;
		LevelButtonNewNGUI back = Button(Campaign.Desert, 3, 0, 300f);
		PlayerLoop.Frame();
		Assert.Equal(0f, back.transform.parent.localPosition.z);
		TestGame.NoErrors();
	}

	[Fact]
	public void ClickingAButtonOpensItsLevel()
	{
		Map();
		LevelButtonNewNGUI button = Button(Campaign.Forest, 1);
		PlayerLoop.Frame();
		button.SendMessage("OnClick");
		PlayerLoop.Run(3f);
		// The click selects Forest's first level, and within three seconds the Game scene is
		// loaded.
		Assert.Same(CampaignConfig.GetCampaign(Campaign.Forest).Levels[0], The.level);
		Assert.Equal((int)Scenes.Game, Application.loadedLevel);
		TestGame.NoErrors();
	}

	[Fact]
	public void FlyAwayLeavesToOneSideAndFlyInReturnsShowingTheLevelSetMeanwhile()
	{
		Map();
		LevelButtonNewNGUI button = Button(Campaign.Forest, 1);
		PlayerLoop.Frame();
		Vector3 home = new Vector3(0f, 20f, 1f);
		// The default FlyAway leaves toward x -1000 and comes back from x 1000; passing false
		// mirrors both.
		button.FlyAway(home);
		button.PreSetCampaignAndLevelIndex(Campaign.Forest, 2, 0);
		PlayerLoop.Frame();
		TweenPosition tween = button.GetComponent<TweenPosition>();
		Assert.Equal(new Vector3(-1000f, 20f, 1f), tween.to);
		// The level set during the flight shows only on return: the label still reads 1 one frame
		// later and reads 2 after two seconds.
		Assert.Equal("1", button.levelLabel.text);
		PlayerLoop.Run(2f);
		Assert.Equal(new Vector3(1000f, 20f, 1f), tween.from);
		Assert.Equal(home, button.transform.localPosition);
		Assert.Equal("2", button.levelLabel.text);
		button.FlyAway(home, false);
		PlayerLoop.Frame();
		Assert.Equal(new Vector3(1000f, 20f, 1f), tween.to);
		PlayerLoop.Run(2f);
		Assert.Equal(new Vector3(-1000f, 20f, 1f), tween.from);
		Assert.Equal(home, button.transform.localPosition);
		TestGame.NoErrors();
	}

	[Fact]
	public void TheClosestButtonIsTheExactOneElseTheHighestSubLevelBelow()
	{
		Map();
		LevelButtonNewNGUI desert2 = Button(Campaign.Desert, 2);
		LevelButtonNewNGUI desert2Sub = Button(Campaign.Desert, 2, 1);
		LevelButtonNewNGUI desert2Sub3 = Button(Campaign.Desert, 2, 3);
		PlayerLoop.Frame();
		List<LevelButtonNew> buttons = new List<LevelButtonNew> { desert2, desert2Sub, desert2Sub3 };
		CampaignLevelIndex level2 = new CampaignLevelIndex(Campaign.Desert, 2);
		// Only sub-levels 0, 1 and 3 exist, so a request for 2 gets the highest one below it, 1; a
		// request for 5 gets 3. A level with no buttons or a negative sub-level gives null.
		Assert.Same(desert2Sub, LevelButtonNew.FindButtonByClosestIndex(level2, 2, buttons));
		Assert.Same(desert2Sub3, LevelButtonNew.FindButtonByClosestIndex(level2, 5, buttons));
		Assert.Null(LevelButtonNew.FindButtonByClosestIndex(new CampaignLevelIndex(Campaign.Desert, 3), 0, buttons));
		Assert.Null(LevelButtonNew.FindButtonByClosestIndex(level2, -1, buttons));
		TestGame.NoErrors();
	}

	private static Transform[] Avatars(LevelButtonNew level)
	{
		// Includes inactive avatars, in child order.
		return System.Array.ConvertAll(level.GetComponentsInChildren<FriendButtonUnity>(true), a => a.transform);
	}

	[Fact]
	public void TheMapPutsFriendsAfterTheirLastLevelInShrinkingPairsAndMovesThePlayerToTheCurrentLevel()
	{
		// faceOffset 10 lifts avatars above their button, which shows in the 10.65 height below.
		Map().faceOffset = 10f;
		LevelButtonNewNGUI first = Button(Campaign.Forest, 1);
		LevelButtonNewNGUI second = Button(Campaign.Forest, 2);
		PlayerLoop.Run(1f);
		// At first only the player's avatar exists, on level 1.
		Transform me = Assert.Single(Avatars(first));
		List<FriendInfo> friends = new List<FriendInfo>();
		// Four friends with a score on Forest 1 are placed on level 2, the one after their last
		// completed level.
		foreach (string uid in new[] { "a", "b", "c", "d" })
		{
			server.SetLevelScore(uid, "Forest", 1, 100);
			friends.Add(new FriendInfo { uid = uid });
		}
		Friends.UpdateFriends(friends);
		PlayerLoop.Run(1f);
		Transform[] avatars = Avatars(second);
		// Avatars alternate x -0.3 and 0.3 in pairs, and the fourth sits at height 10.65 with
		// scale 0.5.
		Assert.Equal(new[] { -0.3f, 0.3f, -0.3f, 0.3f }, System.Array.ConvertAll(avatars, a => a.localPosition.x), (x, y) => System.Math.Abs(x - y) < 0.001f);
		Assert.Equal(new Vector3(0.3f, 10.65f, 0f), avatars[3].localPosition);
		Assert.Equal(0.5f * Vector3.one, avatars[3].localScale);
		// Once level 1 counts as completed, the next update moves the player's avatar to level 2
		// with a 3.5-second tween and leaves level 1 empty. The avatar ends at scale 0.4.
		ProgressLogic.SetLevelCompletedRaw(Campaign.Forest, 1, 100);
		Friends.UpdateFriends(friends);
		PlayerLoop.Frame();
		Assert.Same(second.transform, me.parent);
		Assert.Empty(Avatars(first));
		Assert.Equal(3.5f, me.GetComponent<TweenPosition>().duration);
		PlayerLoop.Run(4f);
		Assert.Equal(0.4f * Vector3.one, me.localScale);
		TestGame.NoErrors();
	}
}
