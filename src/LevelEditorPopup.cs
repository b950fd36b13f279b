/*
 * Opens a preloaded popup, or logs an error if the prefab library lacks it; its public button
 * handlers each forward to a matching ScenesLogic loader with no extra logic.
 */
using UnityEngine;

public class LevelEditorPopup : IngamePopup {

	public static bool PopupExists() {
		return PrefabLibrary.PopupExists(typeof(LevelEditorPopup));
	}

	public static void ShowPopup() {
		if (PopupExists())
		{
			LevelEditorPopup popup = PrefabLibrary.GetPreloadedPopup(typeof(LevelEditorPopup)) as LevelEditorPopup;
			popup.StartAnimation();
		}
		else {
			UnityEngine.Debug.LogError ("Level Editor Popup not found!");
		}
	}
	
	public void LoadEditorButton() {
		ScenesLogic.LoadEditorButton();
	}

	public void LoadUnCheckedLevelButton() {
		ScenesLogic.LoadUnCheckedLevelButton();
	}

	public void LoadCheckedLevelButton() {
		ScenesLogic.LoadCheckedLevelButton();
	}

}
