using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One LanguageButton per allowed language. Picking one switches the language, marks that button
/// and closes the popup, which runs onClose.
/// </summary>
public class LanguagePickerPopup : IngamePopup
{
	public GameObject grid;

	private List<LanguageButton> buttons = new List<LanguageButton>();

	public static void ShowPopup(Action onClose = null)
	{
		LanguagePickerPopup popup = PrefabLibrary.GetPreloadedPopup(typeof(LanguagePickerPopup)) as LanguagePickerPopup;
		popup.onClose = onClose;
		popup.SyncButtons();
		popup.StartAnimation();
	}

	/// <summary>
	/// The buttons are made on the first show from ProjectConfig.Languages; each show marks the
	/// current language.
	/// </summary>
	private void SyncButtons()
	{
		if (this.buttons.Count == 0)
		{
			foreach (Language language in The.config.Languages)
			{
				this.buttons.Add(this.AddButton(language));
			}
		}
		foreach (LanguageButton button in this.buttons)
		{
			button.UpdateButton();
		}
	}

	/// <summary>
	/// The button object is named after its language; its flag, label and mark are children.
	/// </summary>
	private LanguageButton AddButton(Language language)
	{
		GameObject go = NGUITools.AddChild(this.grid);
		go.name = language.ToString();
		LanguageButton button = go.AddComponent<LanguageButton>();
		button.flag = NGUITools.AddChild(go).AddComponent<UISprite>();
		button.label = NGUITools.AddChild(go).AddComponent<UILabel>();
		button.selectedObject = NGUITools.AddChild(go);
		button.SetButtonLanguage(language, this.OnLanguagePicked);
		EventDelegate.Set(go.AddComponent<UIButton>().onClick, button.SetLanguage);
		return button;
	}

	private void OnLanguagePicked()
	{
		this.SyncButtons();
		this.Close();
	}
}
