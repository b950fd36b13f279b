/// <summary>
/// An unlock state, one of three, ordered from Locked to Unlocked.
/// </summary>
public enum UnlockState
{
	Locked,
	RequirementsNotMet,
	Unlocked
}
