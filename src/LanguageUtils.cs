using System;
using UnityEngine;

/// <summary>
/// Switches the game language among those ProjectConfig.Languages allows and tells the listeners.
/// </summary>
public static class LanguageUtils
{
	public delegate void OnLanguageChange();

	public const string LanguagePrefKey = "Language";

	public static event LanguageUtils.OnLanguageChange onLanguageChange;

	public static int GetAllowedLanguagesCount()
	{
		return The.config.Languages.Count;
	}

	/// <summary>
	/// Null picks the allowed language after the current one, wrapping round to the first.
	/// </summary>
	public static void ChangeLanguage(string name)
	{
		Language language;
		if (name == null)
		{
			int index = The.config.Languages.IndexOf(LanguageConfig.CurrentLanguage);
			language = The.config.Languages[(index + 1) % The.config.Languages.Count];
		}
		else
		{
			language = (Language)Enum.Parse(typeof(Language), name);
		}
		LanguageConfig.CurrentLanguage = language;
		Localization.language = language.ToString();
		PlayerPrefs.SetString(LanguageUtils.LanguagePrefKey, language.ToString());
		if (LanguageUtils.onLanguageChange != null)
		{
			LanguageUtils.onLanguageChange();
		}
	}
}
