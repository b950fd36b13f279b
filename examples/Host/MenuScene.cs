/*
 * Creates the objects the menu scene starts with: a top-level Integration object, a UI Root
 * carrying the interface components and its own camera, a separate Main Camera, and a ConfigPanel.
 * Each panel button field is filled with a child object made by Button, which also appends the
 * button's transform to the first or second button list, so both lists keep call order. The panel
 * is returned so the caller can reach these objects.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds what the menu scene holds, as Unity would load it: the persistent Integration object,
/// the interface root, and the ConfigPanel with each button field wired and listed.
/// </summary>
public static class MenuScene
{
	public static ConfigPanel Build()
	{
		new GameObject("Integration").AddComponent<Integration>();
		GameObject root = new GameObject("UI Root");
		root.AddComponent<GuiSettings>().postEffectShader = Shader.Find("Blur");
		MenuScene.Child(root, "Camera").AddComponent<Camera>();
		root.AddComponent<GuiBase>();
		root.AddComponent<PrefabLibrary>();
		root.AddComponent<GamePrefabs>();
		new GameObject("Main Camera").AddComponent<Camera>();
		GameObject panelObject = new GameObject("ConfigPanel");
		// Unity defers Awake and OnEnable of components added to an inactive object until it is
		// activated, so the panel's own start-up runs only after every field below is set.
		panelObject.SetActive(false);
		ConfigPanel panel = panelObject.AddComponent<ConfigPanel>();
		panel.firstButtonList = new List<Transform>();
		panel.secondButtonList = new List<Transform>();
		// The first row holds the options and exit buttons, which enter firstButtonList in that
		// order.
		GameObject firstRow = MenuScene.Child(root, "FirstRow");
		panel.optionsButton = MenuScene.Button<UIButton>(firstRow, "OptionsButton", panel.firstButtonList);
		panel.exitButton = MenuScene.Button<ExitButton>(firstRow, "ExitButton", panel.firstButtonList);
		panel.optionsPanel = MenuScene.Child(root, "OptionsPanel");
		panel.optionsPanel.AddComponent<UIPanel>();
		GameObject fade = MenuScene.Child(root, "BackgroundFade");
		fade.AddComponent<UISprite>();
		panel.backgroundFade = fade.AddComponent<WindowBackgroundCloser>();
		// The fourteen buttons below sit under the options panel and enter secondButtonList in
		// this order.
		List<Transform> second = panel.secondButtonList;
		GameObject options = panel.optionsPanel;
		panel.smallLanguageButton = MenuScene.Button<CustomLanguageButton>(options, "LanguageButton", second);
		panel.soundToggleButton = MenuScene.Button<GenericVolumeSlider>(options, "SoundButton", second);
		panel.musicToggleButton = MenuScene.Button<MusicVolumeSlider>(options, "MusicButton", second);
		panel.fullscreenButton = MenuScene.Button<FullscreenButton>(options, "FullscreenButton", second);
		panel.screenshotButton = MenuScene.Button<ScreenShotButton>(options, "ScreenshotButton", second);
		panel.helpButton = MenuScene.Button<HelpButton>(options, "HelpButton", second);
		panel.rateGameButton = MenuScene.Button<RateGameButton>(options, "RateGameButton", second);
		panel.moreGamesButton = MenuScene.Button<MoreGamesButton>(options, "MoreGamesButton", second);
		panel.leaderboardsButton = MenuScene.Button<LeaderboardsButton>(options, "LeaderboardsButton", second);
		panel.achievementsButton = MenuScene.Button<AchievementsButton>(options, "AchievementsButton", second);
		panel.removeAdsButton = MenuScene.Button<RemoveAdsButton>(options, "RemoveAdsButton", second);
		panel.configButton = MenuScene.Button<ConfigButton>(options, "ConfigButton", second);
		panel.facebookGroupButton = MenuScene.Button<FacebookGroupButton>(options, "FacebookGroupButton", second);
		panel.okGroupButton = MenuScene.Button<OkGroupButton>(options, "OkGroupButton", second);
		panelObject.SetActive(true);
		return panel;
	}

	private static GameObject Child(GameObject parent, string name)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.parent = parent.transform;
		return gameObject;
	}

	private static T Button<T>(GameObject parent, string name, List<Transform> list) where T : Component
	{
		GameObject gameObject = MenuScene.Child(parent, name);
		gameObject.AddComponent<UISprite>();
		// Every button gets a UIButton, whatever T is.
		gameObject.AddComponent<UIButton>();
		gameObject.AddComponent<BoxCollider>();
		list.Add(gameObject.transform);
		// When T is UIButton, as for OptionsButton, the UIButton added above is returned instead
		// of a second one; any other type is added alongside it.
		return gameObject.GetComponent<T>() ?? gameObject.AddComponent<T>();
	}
}
