/*
 * Looks up a spell's start level per campaign and supplies an empty booster set by default.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpellSetupAbstract
{
	public DictionaryFixed<Campaign, DictionaryFixed<SpellKind, int>> AvailableSpells;

	public virtual int GetStartLevel(Campaign campaign, SpellKind spell)
	{
		DictionaryFixed<SpellKind, int> spells;
		int spellLevel;
		// Both lookups must succeed: the campaign entry, then the spell within it.
		if (this.AvailableSpells.TryGetValue(campaign, out spells) && spells.TryGetValue(spell, out spellLevel))
			return spellLevel;

		// A missing campaign or spell logs an error and falls back to level 0.
		Debug.LogError("No spell in SpellSetup " + spell + " for campaign " + campaign);
		return 0;
	}

	public virtual Dictionary<SpellKind, int> GetInitialBoosters()
	{
		// A new empty dictionary on every call.
		return new Dictionary<SpellKind, int>();
	}
}
