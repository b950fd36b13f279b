using System.Collections.Generic;

/// <summary>
/// The enemy races of the levels and the monster that stands for each.
/// </summary>
public static class Races
{
	private static readonly Dictionary<string, MonsterKind> monsters = new Dictionary<string, MonsterKind>
	{
		{ "Goblins", MonsterKind.Goblin },
		{ "Trolls", MonsterKind.Troll },
		{ "Scorpions", MonsterKind.Scorpion },
		{ "Mummies", MonsterKind.Mummy },
		{ "Yetis", MonsterKind.Yeti },
		{ "Dragons", MonsterKind.Dragon }
	};

	/// <summary>
	/// An unknown race has no monster (None).
	/// </summary>
	public static MonsterKind RaceMonster(string race)
	{
		MonsterKind monster;
		return Races.monsters.TryGetValue(race, out monster) ? monster : MonsterKind.None;
	}
}
