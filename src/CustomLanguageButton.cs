/*
 * Language button that shows the current language's sprite, hides itself when at most one language
 * is allowed, and keeps its icon current through the language-change event.
 */
using UnityEngine;

public class CustomLanguageButton : SimpleButton
{
	public UISprite icon;

	internal void DefaultFill()
	{
		if (this.icon == null)
		{
			this.icon = base.GetComponent<UISprite>();
		}
	}

	private void Awake()
	{
		this.DefaultFill();
		// Without an icon it returns before subscribing; removing a handler that was never added
		// in OnDestroy has no effect.
		if (this.icon == null)
		{
			Debug.LogError("No icon found!");
			return;
		}
		CustomLocalization.Check();
		this.Sync();
		LanguageUtils.onLanguageChange += this.SyncLanguage;
	}

	private void OnDestroy()
	{
		LanguageUtils.onLanguageChange -= this.SyncLanguage;
	}

	/// <summary>
	/// With more than two allowed languages a picker opens; with two, ChangeLanguage(null) runs
	/// directly. Either way the options panel's second level is closed afterwards.
	/// </summary>
	private void OnClick()
	{
		if (LanguageUtils.GetAllowedLanguagesCount() > 2)
		{
			LanguagePickerPopup.ShowPopup(this.OnLanguageChanged);
		}
		else
		{
			LanguageUtils.ChangeLanguage(null);
			this.OnLanguageChanged();
		}
	}

	private void SyncLanguage()
	{
		if (this.icon != null)
		{
			SdUtils.SetSpriteName(this.icon.gameObject, LanguageConfig.CurrentLanguage.ToString());
		}
		else
		{
			Debug.LogError("No icon for language button!", base.gameObject);
		}
	}

	private void OnLanguageChanged()
	{
		ConfigPanel.instance.HideSecondLevel(false);
	}

	internal void Sync()
	{
		if (LanguageUtils.GetAllowedLanguagesCount() <= 1)
		{
			NGUITools.SetActiveSelf(base.gameObject, false);
		}
		else
		{
			NGUITools.SetActiveSelf(base.gameObject, true);
			this.SyncLanguage();
		}
	}
}
