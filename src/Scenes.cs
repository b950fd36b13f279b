/// <summary>
/// Scene numbers of the build.
/// </summary>
public enum Scenes
{
	Menu = 0,
	WorldMap = 1,
	Game = 2,
	Editor = 3
}
