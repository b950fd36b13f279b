using System;
using UnityEngine;

/// <summary>
/// Loads the localization table once and picks the starting language: the saved choice, else the
/// payment service's default, else the first allowed language.
/// </summary>
public static class CustomLocalization
{
	private static bool loaded;

	public static void Check()
	{
		if (CustomLocalization.loaded)
		{
			return;
		}
		CustomLocalization.loaded = true;
		Localization.LoadCSV(Resources.Load<TextAsset>("Localization"));
		Language language;
		if (!Enum.TryParse<Language>(PlayerPrefs.GetString(LanguageUtils.LanguagePrefKey), out language) || !The.config.Languages.Contains(language))
		{
			language = (The.paymentService != null) ? The.paymentService.GetDefaultLanguage() : The.config.Languages[0];
			if (!The.config.Languages.Contains(language))
			{
				language = The.config.Languages[0];
			}
		}
		LanguageUtils.ChangeLanguage(language.ToString());
	}
}
