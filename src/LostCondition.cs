/// <summary>
/// Ways to lose a level; each name is also a localization key.
/// </summary>
public enum LostCondition
{
	ManualLost,
	OutOfMoves,
	OutOfTime,
	Defeated
}
