/*
 * Opens the preloaded keyboard settings popup when the prefab library has it, otherwise logs an
 * error and shows nothing; no close callback is taken.
 */
using UnityEngine;

public class KeyboardSettingsPopup : IngamePopup {
	public static bool PopupExists() {
		return PrefabLibrary.PopupExists(typeof(KeyboardSettingsPopup));
	}

	public static void ShowPopup() {
		if (PopupExists())
		{
			KeyboardSettingsPopup popup = PrefabLibrary.GetPreloadedPopup(typeof(KeyboardSettingsPopup)) as KeyboardSettingsPopup;
			popup.StartAnimation();
		}
		else {
			UnityEngine.Debug.LogError ("KeyboardSettingsPopup not found!");
		}
	} 
}
