public enum SpellKind
{
	AddMoves,
	Shuffle,
	Hammer,
	Lightning
}
