/// <summary>
/// The languages the game ships. Each name is also the flag sprite name and the column of the
/// localization table.
/// </summary>
public enum Language
{
	English,
	German,
	French,
	Chinese
}
