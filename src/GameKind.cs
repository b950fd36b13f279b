/// <summary>
/// The kinds of game a level can be played as; the enum's values count from zero in declared order.
/// </summary>
public enum GameKind
{
	Campaign,
	Dev,
	Editor,
	RandomServerLevel
}
