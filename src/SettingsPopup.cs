/*
 * Shows the preloaded settings popup with sound and music labels read from the stored mute flags;
 * each toggle flips the stored flag and then reruns Init, so the labels always match what
 * SoundUtils reports.
 */
using System;
using UnityEngine;

/// <summary>
/// The settings: sound and music switches and the language picker.
/// </summary>
public class SettingsPopup : IngamePopup
{
	public UILabel soundLabel;
	public UILabel musicLabel;

	public static bool PopupExists()
	{
		return PrefabLibrary.PopupExists(typeof(SettingsPopup));
	}

	public static void ShowPopup(Action onClose = null)
	{
		// Without the preloaded popup nothing is shown and onClose is never called.
		if (SettingsPopup.PopupExists())
		{
			SettingsPopup popup = PrefabLibrary.GetPreloadedPopup(typeof(SettingsPopup)) as SettingsPopup;
			// Init runs before the animation so the popup never opens with stale labels.
			popup.Init();
			popup.onClose = onClose;
			popup.StartAnimation();
		}
		else
		{
			Debug.LogError("SettingsPopup not found!");
		}
	}

	/// <summary>
	/// Shows whether sound and music are on.
	/// </summary>
	internal void Init()
	{
		// UIUtils.Localize keeps the key, so a language change relabels these too.
		UIUtils.Localize(this.soundLabel, SoundUtils.IsSoundMuted() ? "SoundOff" : "SoundOn");
		UIUtils.Localize(this.musicLabel, SoundUtils.IsMusicMuted() ? "MusicOff" : "MusicOn");
	}

	public void ToggleSound()
	{
		SoundUtils.ToggleSound();
		this.Init();
	}

	public void ToggleMusic()
	{
		SoundUtils.ToggleMusic();
		this.Init();
	}

	public void ChangeLanguage()
	{
		LanguagePickerPopup.ShowPopup(null);
	}
}
