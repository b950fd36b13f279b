/// <summary>
/// The language the game shows now; LanguageUtils.ChangeLanguage sets it.
/// </summary>
public static class LanguageConfig
{
	public static Language CurrentLanguage = Language.English;
}
