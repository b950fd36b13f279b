using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class LevelButtonTests
{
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

	private static CampaignMapUnity Map()
	{
		TestGame.Start();
		GameObject root = new GameObject("WorldMap");
		root.AddComponent<WorldMapLogic>();
		CampaignMapUnity campaignMap = Child<CampaignMapUnity>(root, "CampaignMap");
		map = campaignMap.gameObject;
		return campaignMap;
	}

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
		Assert.Same(current.gameObject, UICamera.selectedObject);
		Assert.Equal(new[] { true, false, false, true }, new[] { done.textureOnCompleted.activeSelf, done.textureOnActive.activeSelf, current.textureOnCompleted.activeSelf, current.textureOnActive.activeSelf });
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
		Assert.Equal("LevelButtonLoaderUnity2-3", loader.name);
		Assert.Equal("LevelButtonLoaderUnity1-2_2", sub.transform.parent.name);
		Assert.Equal(new Vector3(50f, 300f, 3f), loader.transform.localPosition);
		Assert.Same(loader.textureOnCompleted, button.textureOnCompleted);
		Assert.Same(own, sub.textureOnCompleted);
		Assert.Same(sub.transform.parent.GetComponent<LevelButtonNewLoaderUnity>().textureOnActive, sub.textureOnActive);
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
		button.FlyAway(home);
		button.PreSetCampaignAndLevelIndex(Campaign.Forest, 2, 0);
		PlayerLoop.Frame();
		TweenPosition tween = button.GetComponent<TweenPosition>();
		Assert.Equal(new Vector3(-1000f, 20f, 1f), tween.to);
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
		Assert.Same(desert2Sub, LevelButtonNew.FindButtonByClosestIndex(level2, 2, buttons));
		Assert.Same(desert2Sub3, LevelButtonNew.FindButtonByClosestIndex(level2, 5, buttons));
		Assert.Null(LevelButtonNew.FindButtonByClosestIndex(new CampaignLevelIndex(Campaign.Desert, 3), 0, buttons));
		Assert.Null(LevelButtonNew.FindButtonByClosestIndex(level2, -1, buttons));
		TestGame.NoErrors();
	}

	private static void AddFriend(LevelButtonNew level, FriendButtonUnity prefab, FriendInfo info, bool instant)
	{
		typeof(LevelButtonNew).GetMethod("AddFriend", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(level, new object[] { prefab, info, instant, info == Friends.GetMyInfo() });
	}

	private static Transform Avatar(LevelButtonNew level, int i)
	{
		return level.GetComponentsInChildren<FriendButtonUnity>(true)[i].transform;
	}

	[Fact]
	public void EachFriendHasOneAvatarMovedBetweenLevelsAndStackedInShrinkingPairs()
	{
		CampaignMapUnity campaignMap = Map();
		campaignMap.faceOffset = 10f;
		LevelButtonNewNGUI first = Button(Campaign.Forest, 1);
		LevelButtonNewNGUI second = Button(Campaign.Forest, 2);
		GameObject prefabObject = new GameObject("FriendButton");
		FriendButtonUnity prefab = prefabObject.AddComponent<FriendButtonUnity>();
		prefab.Loading = Child<SpriteRenderer>(prefabObject, "Loading");
		prefab.PhotoTexture = Child<MeshRenderer>(prefabObject, "Photo");
		PlayerLoop.Frame();
		FriendInfo a = new FriendInfo { uid = "a" };
		FriendInfo b = new FriendInfo { uid = "b" };
		AddFriend(first, prefab, a, true);
		Assert.Equal(new Vector3(0f, 10f, 0f), Avatar(first, 0).localPosition);
		AddFriend(first, prefab, b, false);
		Assert.Equal(new Vector3(0f, 0f, 0f), Avatar(first, 1).localPosition);
		PlayerLoop.Run(1f);
		Assert.Equal(new Vector3(-0.6f, 10f, 0f), Avatar(first, 0).localPosition);
		Assert.Equal(new Vector3(0.6f, 10f, 0f), Avatar(first, 1).localPosition);
		AddFriend(first, prefab, new FriendInfo { uid = "c" }, false);
		AddFriend(first, prefab, new FriendInfo { uid = "d" }, false);
		PlayerLoop.Run(1f);
		Assert.Equal(new Vector3(0.3f, 10.65f, 0f), Avatar(first, 3).localPosition);
		Assert.Equal(0.5f * Vector3.one, Avatar(first, 3).localScale);
		Transform moved = Avatar(first, 0);
		AddFriend(second, prefab, a, true);
		Assert.Same(second.transform, moved.parent);
		Assert.Equal(new Vector3(0f, 10f, 0f), moved.localPosition);
		Assert.Equal(5, Object.FindObjectsOfType(typeof(FriendButtonUnity)).Length);
		AddFriend(second, prefab, Friends.GetMyInfo(), false);
		Assert.Equal(3.5f, Avatar(second, 1).GetComponent<TweenPosition>().duration);
		Assert.Equal(0.5f, moved.GetComponent<TweenPosition>().duration);
		PlayerLoop.Run(1f);
		Assert.Equal(2f / 3f * Vector3.one, Avatar(first, 0).localScale);
		LevelButtonNew.ClearFriendsOnMap();
		AddFriend(second, prefab, b, false);
		Assert.Equal(7, Object.FindObjectsOfType(typeof(FriendButtonUnity)).Length);
		TestGame.NoErrors();
	}
}
