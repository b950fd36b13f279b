/*
 * Lays out and drives the options panel: a first row of buttons and a second level inside a pop-up
 * panel toggled by the options button. RealignButtons is the shared path, run from Awake, Start
 * and Sync, and from every Update in the editor. It resyncs each button's visibility, then
 * positions only the active ones: a centred row for the first list, and a row or arc for the
 * second. optionPanelShown records whether the second level is open, for the toggle and the back
 * button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Update also runs in the editor, so button generation, component checks and alignment happen
/// while the scene is edited.
/// </summary>
[ExecuteInEditMode]
public class ConfigPanel : MonoBehaviour
{
	/// <summary>
	/// Set in Awake during play only; ConfigPanel.Sync, ExitButton and CustomLanguageButton reach
	/// the live panel through it.
	/// </summary>
	public static ConfigPanel instance;

	public CustomLanguageButton smallLanguageButton;

	public FullscreenButton fullscreenButton;

	public HelpButton helpButton;

	public ScreenShotButton screenshotButton;

	public MusicVolumeSlider musicToggleButton;

	public GenericVolumeSlider soundToggleButton;

	public RateGameButton rateGameButton;

	public MoreGamesButton moreGamesButton;

	public LeaderboardsButton leaderboardsButton;

	public AchievementsButton achievementsButton;

	public RemoveAdsButton removeAdsButton;

	public ConfigButton configButton;

	public ExitButton exitButton;

	public FacebookGroupButton facebookGroupButton;

	public OkGroupButton okGroupButton;

	/// <summary>
	/// Laid out as a horizontal row centred on the panel origin, stepped by firstButtonSize.
	/// </summary>
	public List<Transform> firstButtonList;

	/// <summary>
	/// Shown inside optionsPanel; if none of these is active, the panel counts as one level and the
	/// toggle does nothing.
	/// </summary>
	public List<Transform> secondButtonList;

	public UIButton optionsButton;

	public GameObject optionsPanel;

	public WindowBackgroundCloser backgroundFade;

	public bool alignHorizontal;

	public bool alignFromCenter = true;

	/// <summary>
	/// Per-index step for the horizontal layout; the y of zero keeps the row flat instead of
	/// diagonal.
	/// </summary>
	public Vector2 firstButtonSize = new Vector2(110f, 0f);

	/// <summary>
	/// For the radial layout these are the x and y radii of the arc; for a horizontal second level
	/// they are the per-index step.
	/// </summary>
	public Vector2 secondButtonSize = new Vector2(205f, 205f);

	/// <summary>
	/// x is the arc's span in degrees and y its start angle in degrees, where 0 points straight up
	/// and angles grow toward +x.
	/// </summary>
	public Vector2 secondRadial = new Vector2(90f, 0f);

	internal bool optionPanelShown;

	/// <summary>
	/// Handle from GuiSettings.AddPostEffect when the second level opens, handed back for removal
	/// when it hides.
	/// </summary>
	private UnityEngine.Object postEffect;

	/// <summary>
	/// Edit-mode trigger: assigning a parent makes RealignButtons create missing buttons under it
	/// into secondButtonList, then the field is cleared so this runs once.
	/// </summary>
	public GameObject GenerateAllSecondLevel;

	/// <summary>
	/// Same trigger as GenerateAllSecondLevel, but new buttons go into firstButtonList.
	/// </summary>
	public GameObject GenerateAllFirstLevel;

	public bool checkComponents;

	/// <summary>
	/// True when there is no usable second level: no active second-list button, or a missing
	/// options button or panel, which are logged as errors. Toggle, show, hide and the back button
	/// all stop or quit on this result.
	/// </summary>
	internal bool IsOneLevel()
	{
		List<Transform> list = new List<Transform>();
		foreach (Transform item in this.secondButtonList)
		{
			if (item != null && item.gameObject.activeSelf)
			{
				list.Add(item);
			}
		}
		if (list.Count == 0)
		{
			return true;
		}
		if (this.optionsButton == null)
		{
			Debug.LogError("No options button found!");
			return true;
		}
		if (this.optionsPanel == null)
		{
			Debug.LogError("No optionsPanel found!");
			return true;
		}
		return false;
	}

	/// <summary>
	/// Editor generation runs first so new buttons are aligned in the same pass. Syncing precedes
	/// aligning because alignment skips inactive buttons and each Sync may change which are active.
	/// </summary>
	private void RealignButtons()
	{
		if (!Application.isPlaying)
		{
			if (this.GenerateAllSecondLevel != null)
			{
				this.GenerateButtons(this.GenerateAllSecondLevel, true);
				this.GenerateAllSecondLevel = null;
			}
			if (this.GenerateAllFirstLevel != null)
			{
				this.GenerateButtons(this.GenerateAllFirstLevel, false);
				this.GenerateAllFirstLevel = null;
			}
			if (this.checkComponents)
			{
				this.CheckComponents();
				this.checkComponents = false;
			}
		}
		this.SyncButtons();
		ConfigPanel.AlignButtons(this.firstButtonList, this.firstButtonSize, Vector2.zero, true, this.alignFromCenter);
		ConfigPanel.AlignButtons(this.secondButtonList, this.secondButtonSize, this.secondRadial, this.alignHorizontal, this.alignFromCenter);
	}

	/// <summary>
	/// Button Sync calls read game state, so edit mode skips them and aligns using the active flags
	/// as saved.
	/// </summary>
	private void SyncButtons()
	{
		if (!Application.isPlaying)
		{
			return;
		}
		if (this.smallLanguageButton != null)
		{
			this.smallLanguageButton.Sync();
		}
		if (this.soundToggleButton != null)
		{
			this.soundToggleButton.Sync();
		}
		if (this.musicToggleButton != null)
		{
			this.musicToggleButton.Sync();
		}
		if (this.fullscreenButton != null)
		{
			this.fullscreenButton.Sync();
		}
		if (this.screenshotButton != null)
		{
			this.screenshotButton.Sync();
		}
		if (this.moreGamesButton != null)
		{
			this.moreGamesButton.Sync();
		}
		if (this.removeAdsButton != null)
		{
			this.removeAdsButton.Sync();
		}
		if (this.leaderboardsButton != null)
		{
			this.leaderboardsButton.Sync();
		}
		if (this.achievementsButton != null)
		{
			this.achievementsButton.Sync();
		}
		if (this.rateGameButton != null)
		{
			this.rateGameButton.Sync();
		}
		if (this.facebookGroupButton != null)
		{
			this.facebookGroupButton.Sync();
		}
		if (this.okGroupButton != null)
		{
			this.okGroupButton.Sync();
		}
		if (this.helpButton != null)
		{
			this.helpButton.Sync();
		}
		if (this.configButton != null)
		{
			this.configButton.Sync();
		}
		if (this.exitButton != null)
		{
			this.exitButton.Sync();
		}
	}

	/// <summary>
	/// Buttons already referenced are kept, so each is created only once; if both generate fields
	/// are set, missing buttons go to the second level, which RealignButtons processes first.
	/// </summary>
	private void GenerateButtons(GameObject parent, bool second)
	{
		List<Transform> list = second ? this.secondButtonList : this.firstButtonList;
		// The language sprite is named after the current language, the same name SyncLanguage
		// later assigns.
		this.smallLanguageButton = this.GenerateButton<CustomLanguageButton>(this.smallLanguageButton, parent, LanguageConfig.CurrentLanguage.ToString(), list);
		this.fullscreenButton = this.GenerateButton<FullscreenButton>(this.fullscreenButton, parent, "maximize", list);
		this.helpButton = this.GenerateButton<HelpButton>(this.helpButton, parent, "button-help", list);
		this.screenshotButton = this.GenerateButton<ScreenShotButton>(this.screenshotButton, parent, "button-screenshot", list);
		this.musicToggleButton = this.GenerateButton<MusicVolumeSlider>(this.musicToggleButton, parent, "music-on", list);
		this.soundToggleButton = this.GenerateButton<GenericVolumeSlider>(this.soundToggleButton, parent, "sound-on", list);
		this.rateGameButton = this.GenerateButton<RateGameButton>(this.rateGameButton, parent, "button-rate", list);
		this.moreGamesButton = this.GenerateButton<MoreGamesButton>(this.moreGamesButton, parent, "button-more-games", list);
		this.leaderboardsButton = this.GenerateButton<LeaderboardsButton>(this.leaderboardsButton, parent, "button-leaderboards", list);
		this.achievementsButton = this.GenerateButton<AchievementsButton>(this.achievementsButton, parent, "button-achievements", list);
		this.removeAdsButton = this.GenerateButton<RemoveAdsButton>(this.removeAdsButton, parent, "button-remove-ads", list);
		this.configButton = this.GenerateButton<ConfigButton>(this.configButton, parent, "button-config", list);
		this.exitButton = this.GenerateButton<ExitButton>(this.exitButton, parent, "button-exit", list);
		this.facebookGroupButton = this.GenerateButton<FacebookGroupButton>(this.facebookGroupButton, parent, "button-facebook", list);
		this.okGroupButton = this.GenerateButton<OkGroupButton>(this.okGroupButton, parent, "button-ok", list);
	}

	/// <summary>
	/// A button already set is kept. A missing one is generated, named after its script, with the
	/// script attached after the button components it reads.
	/// </summary>
	private T GenerateButton<T>(T button, GameObject parent, string spriteName, List<Transform> list) where T : Component
	{
		if (button != null)
		{
			return button;
		}
		return this.GenerateButton(parent, spriteName, typeof(T).Name, list, true).AddComponent<T>();
	}

	/// <summary>
	/// Gives every non-null button in both lists a UIButton, UIButtonScale and BoxCollider; running
	/// it again adds nothing.
	/// </summary>
	private void CheckComponents()
	{
		List<Transform> list = new List<Transform>(this.firstButtonList);
		list.AddRange(this.secondButtonList);
		foreach (Transform item in list)
		{
			if (item != null)
			{
				this.AddButtonScript(item.gameObject);
			}
		}
	}

	private void AddButtonScript(GameObject buttonGameObject)
	{
		if (buttonGameObject.GetComponent<UIButton>() == null)
		{
			buttonGameObject.AddComponent<UIButton>();
		}
		if (buttonGameObject.GetComponent<UIButtonScale>() == null)
		{
			buttonGameObject.AddComponent<UIButtonScale>();
		}
		if (buttonGameObject.GetComponent<BoxCollider>() == null)
		{
			buttonGameObject.AddComponent<BoxCollider>();
		}
	}

	/// <summary>
	/// Creates a child with identity local transform and the parent's layer, registers it in the
	/// list when one is given, and adds the button components unless told not to.
	/// </summary>
	private GameObject GenerateButton(GameObject parent, string spriteName, string goName, List<Transform> list, bool addButtonScript = true)
	{
		UIAtlas defaultAtlas = GuiSettings.GetDefaultAtlas(null);
		GameObject button = new GameObject();
		button.name = goName;
		button.transform.parent = parent.transform;
		button.transform.localPosition = Vector3.zero;
		button.transform.localRotation = Quaternion.identity;
		button.transform.localScale = Vector3.one;
		button.layer = parent.layer;
		// An empty sprite name skips the sprite; otherwise it is sized pixel-perfect to its atlas
		// entry and resizes its box collider along with it.
		if (!string.IsNullOrEmpty(spriteName))
		{
			UISprite sprite = button.AddComponent<UISprite>();
			sprite.atlas = defaultAtlas;
			sprite.spriteName = spriteName;
			sprite.autoResizeBoxCollider = true;
			sprite.MakePixelPerfect();
		}
		if (list != null)
		{
			list.Add(button.transform);
		}
		if (addButtonScript)
		{
			this.AddButtonScript(button);
		}
		return button;
	}

	/// <summary>
	/// Null and inactive entries are dropped first, so hidden buttons leave no gaps in the layout.
	/// </summary>
	private static void AlignButtons(IEnumerable<Transform> buttonList, Vector2 buttonSize, Vector2 radial, bool alignHorizontal, bool alignFromCenter)
	{
		List<Transform> list = new List<Transform>();
		foreach (Transform item in buttonList)
		{
			if (item != null && item.gameObject.activeSelf)
			{
				list.Add(item);
			}
		}
		if (alignHorizontal)
		{
			ConfigPanel.AlignHorizontal(list, buttonSize, alignFromCenter);
		}
		else
		{
			ConfigPanel.AlignRadial(list, buttonSize, radial);
		}
	}

	/// <summary>
	/// Index i gets angle start + i/(n-1) × span and position (size.x·sin, size.y·cos). With radial
	/// (90, 0), size (205, 205) and three buttons, the angles 0°, 45° and 90° give (0, 205), (145,
	/// 145) and (205, 0). A single button sits at the start angle, since the divisor is at least 1.
	/// </summary>
	private static void AlignRadial(List<Transform> list, Vector2 buttonSize, Vector2 radial)
	{
		int index = 0;
		foreach (Transform item in list)
		{
			// 180 / span, so PI / arcsPerHalfTurn below is the span in radians.
			float arcsPerHalfTurn = 180f / radial.x;
			float startAngle = radial.y * Mathf.PI / 180f;
			float angle = (float)index / Mathf.Max(1, list.Count - 1) * (Mathf.PI / arcsPerHalfTurn) + startAngle;
			float x = buttonSize.x * Mathf.Sin(angle);
			float y = buttonSize.y * Mathf.Cos(angle);
			item.localPosition = new Vector3(x, y, 0f);
			index++;
		}
	}

	/// <summary>
	/// Index i sits at i × size; fromCenter shifts x back by half the row width. Three buttons with
	/// size (110, 0) give x = -110, 0 and 110.
	/// </summary>
	private static void AlignHorizontal(List<Transform> list, Vector2 buttonSize, bool fromCenter)
	{
		int index = 0;
		int count = list.Count;
		foreach (Transform item in list)
		{
			float x = buttonSize.x * index;
			float y = buttonSize.y * index;
			if (fromCenter)
			{
				item.localPosition = new Vector3(x - (count - 1) / 2f * buttonSize.x, y, 0f);
			}
			else
			{
				item.localPosition = new Vector3(x, y, 0f);
			}
			index++;
		}
	}

	/// <summary>
	/// The back button acts only when no in-game popup is visible. Without an exit button, or with
	/// a one-level panel, it quits; otherwise the first press opens the second level and a press
	/// while it is open quits.
	/// </summary>
	private void Update()
	{
		if ((!IngamePopup.PopupsShown() || IngamePopup.GetVisiblePopupCount() == 0) && Utils.BackButtonWasPressed())
		{
			if (this.exitButton == null)
			{
				ExitButton.QuitGame();
			}
			else if (!this.IsOneLevel())
			{
				if (!this.optionPanelShown)
				{
					this.ShowSecondLevel();
				}
				else
				{
					ExitButton.QuitGame();
				}
			}
			else
			{
				ExitButton.QuitGame();
			}
		}
		// Keeps the layout live in the editor as fields change.
		if (!Application.isPlaying)
		{
			this.RealignButtons();
		}
	}

	/// <summary>
	/// In play mode the panel starts closed: both alphas are zeroed so the first show fades in from
	/// transparent, the background is disabled and the panel is deactivated. EventDelegate.Set
	/// replaces any click handlers already on the options button. Alignment runs in both modes.
	/// </summary>
	private void Awake()
	{
		if (Application.isPlaying)
		{
			ConfigPanel.instance = this;
			CustomLocalization.Check();
			if (this.optionsButton != null)
			{
				EventDelegate.Set(this.optionsButton.onClick, this.ToggleSecondLevel);
			}
			if (this.optionsPanel != null)
			{
				UIPanel panel = this.optionsPanel.GetComponent<UIPanel>();
				if (panel != null)
				{
					panel.alpha = 0f;
				}
				UIWidget widget = this.optionsPanel.GetComponent<UIWidget>();
				if (widget != null)
				{
					widget.alpha = 0f;
				}
			}
			if (this.backgroundFade != null)
			{
				this.backgroundFade.Disable();
			}
			if (this.optionsPanel != null)
			{
				NGUITools.SetActiveSelf(this.optionsPanel.gameObject, false);
			}
		}
		this.RealignButtons();
	}

	/// <summary>
	/// Does nothing until a panel has run Awake in play mode.
	/// </summary>
	public static void Sync()
	{
		if (ConfigPanel.instance != null)
		{
			ConfigPanel.instance.RealignButtons();
		}
	}

	private void Start()
	{
		this.RealignButtons();
	}

	internal void ToggleSecondLevel()
	{
		if (this.IsOneLevel())
		{
			return;
		}
		if (!this.optionPanelShown)
		{
			this.ShowSecondLevel();
		}
		else
		{
			this.HideSecondLevel(false);
		}
	}

	/// <summary>
	/// The instant path ends at half scale and zero alpha, the same state the animated hide
	/// reaches, so the next show starts from there. The animated path switches the panel off only
	/// when the 0.2 s fade finishes.
	/// </summary>
	internal void HideSecondLevel(bool instant = false)
	{
		if (this.IsOneLevel())
		{
			Debug.Log("Not hiding panel - is alwaysShow");
			return;
		}
		if (instant)
		{
			if (this.backgroundFade != null)
			{
				this.backgroundFade.Disable();
			}
			if (this.optionsPanel != null)
			{
				this.optionsPanel.transform.localScale = Vector3.one * 0.5f;
				UIPanel panel = this.optionsPanel.GetComponent<UIPanel>();
				if (panel != null)
				{
					panel.alpha = 0f;
				}
				UIWidget widget = this.optionsPanel.GetComponent<UIWidget>();
				if (widget != null)
				{
					widget.alpha = 0f;
				}
				NGUITools.SetActiveSelf(this.optionsPanel.gameObject, false);
			}
		}
		else
		{
			if (this.backgroundFade != null)
			{
				this.backgroundFade.SlowHide(0.2f);
			}
			if (this.optionsPanel != null)
			{
				TweenScale tweenScale = TweenScale.Begin(this.optionsPanel, 0.2f, Vector3.one * 0.5f);
				tweenScale.method = UITweener.Method.EaseIn;
				TweenAlpha tweenAlpha = TweenAlpha.Begin(this.optionsPanel, 0.2f, 0f);
				// Set replaces the finish handlers on the panel's TweenAlpha, which later Begin
				// calls reuse.
				EventDelegate.Set(tweenAlpha.onFinished, delegate
				{
					NGUITools.SetActiveSelf(this.optionsPanel.gameObject, false);
				}, true);
			}
		}
		this.optionPanelShown = false;
		GuiSettings.RemovePostEffect(this.postEffect);
	}

	/// <summary>
	/// Realigns first so the layout matches the buttons that are active now. The panel is activated
	/// before the alpha tween starts so the fade is seen, and it scales from half to full size with
	/// a bounce over 0.6 s.
	/// </summary>
	private void ShowSecondLevel()
	{
		if (this.IsOneLevel())
		{
			Debug.Log("Not showing panel - is alwaysShow already");
			return;
		}
		this.RealignButtons();
		if (this.backgroundFade != null)
		{
			this.backgroundFade.StartAnimation(0.6f, true);
		}
		if (this.optionsPanel != null)
		{
			TweenScale tweenScale = TweenScale.Begin(this.optionsPanel, 0.6f, new Vector3(1f, 1f, 1f));
			tweenScale.from = Vector3.one * 0.5f;
			tweenScale.method = UITweener.Method.BounceIn;
			NGUITools.SetActiveSelf(this.optionsPanel.gameObject, true);
			TweenAlpha tweenAlpha = TweenAlpha.Begin(this.optionsPanel, 0.6f, 1f);
			// The empty handler replaces any deactivate handler left by an unfinished hide, which
			// would otherwise switch the panel off when this fade-in ends.
			EventDelegate.Set(tweenAlpha.onFinished, delegate
			{
			}, true);
		}
		this.optionPanelShown = true;
		// The handle is kept for HideSecondLevel to remove.
		this.postEffect = GuiSettings.AddPostEffect(this.postEffect);
	}
}
