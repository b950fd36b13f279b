/// <summary>
/// The spells SpellPopup offers; only AddMoves has an effect there.
/// </summary>
public enum SpellKind
{
	AddMoves,
	Shuffle,
	Hammer
}
