/// <summary>
/// The monster that stands for a level's enemy race; Races.RaceMonster gives None for an unknown
/// race.
/// </summary>
public enum MonsterKind
{
	None,
	Goblin,
	Troll,
	Scorpion,
	Mummy,
	Yeti,
	Dragon
}
