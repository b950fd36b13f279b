using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The component on the interface root: the popup parent, the GUI camera and the calls the
/// interface makes on the whole. The instance registers in Awake.
/// </summary>
public class GuiBase : MonoBehaviour
{
	private static GuiBase instance;

	private static List<Action> popupQueue = new List<Action>();

	public static bool ShowShortcuts;

	/// <summary>
	/// Raised with the resource whose amount changed, so the labels that show it can refresh.
	/// </summary>
	public static event Action<ResourceType> onResourceUpdate;

	public GameObject popupParent;

	public Camera guiCamera;

	public static Camera GuiCamera
	{
		get
		{
			return GuiBase.instance.guiCamera;
		}
	}

	private void Awake()
	{
		GuiBase.instance = this;
		// Without a set parent the popups go under the root, and the camera is the one below it.
		if (this.popupParent == null)
		{
			this.popupParent = base.gameObject;
		}
		if (this.guiCamera == null)
		{
			this.guiCamera = base.GetComponentInChildren<Camera>();
		}
	}

	private void OnDestroy()
	{
		if (GuiBase.instance == this)
		{
			GuiBase.instance = null;
		}
	}

	public static GameObject GetPopupParent()
	{
		return (GuiBase.instance != null) ? GuiBase.instance.popupParent : null;
	}

	public static int GetUIRootWidth()
	{
		GuiSettings settings = GuiSettings.GetInstance();
		return (settings != null) ? settings.GuiMapWidth : Screen.width;
	}

	public static int GetUIRootHeight()
	{
		GuiSettings settings = GuiSettings.GetInstance();
		return (settings != null) ? settings.GuiMapHeight : Screen.height;
	}

	/// <summary>
	/// Runs the action now when no popup is shown; otherwise once the shown popups have closed.
	/// </summary>
	public static void AddPopupQueue(Action action)
	{
		GuiBase.popupQueue.Add(action);
		GuiBase.RunPopupQueue();
	}

	/// <summary>
	/// Runs queued actions in order while no popup is shown. An action that opens a popup leaves
	/// the rest waiting for that popup to close.
	/// </summary>
	internal static void RunPopupQueue()
	{
		while (GuiBase.popupQueue.Count > 0 && !IngamePopup.PopupsShown())
		{
			Action action = GuiBase.popupQueue[0];
			GuiBase.popupQueue.RemoveAt(0);
			action();
		}
	}

	public static void TakeScreenshot()
	{
		string fileName = "Screenshot_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".png";
		Debug.Log("Taking screenshot: " + fileName);
		Application.CaptureScreenshot(fileName);
	}

	public static void MessagePopup(FriendInfo friendInfo)
	{
		// Messages between players go through no service yet, so the player is told so.
		ConfirmPopup.ShowPopup(string.Format(Localization.Get("MessagesDisabled"), friendInfo.GetFullName()));
	}

	/// <summary>
	/// Opens the level at the index. There is no difficulty to choose, so showPopup changes
	/// nothing; a null index or a missing level does nothing.
	/// </summary>
	public static void TryShowDifficultySelectorPopup(CampaignLevelIndex levelIndex, bool showPopup)
	{
		if (levelIndex == null)
		{
			return;
		}
		LevelConfig level = levelIndex.GetLevelConfig();
		if (level == null)
		{
			return;
		}
		The.level = level;
		ScenesLogic.LoadLevel(level);
	}

	public static void UpdateResourceListeners(ResourceType resourceType, string reason)
	{
		Debug.Log("Resource changed: " + resourceType + " (" + reason + ")");
		if (GuiBase.onResourceUpdate != null)
		{
			GuiBase.onResourceUpdate(resourceType);
		}
	}
}
