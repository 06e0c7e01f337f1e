/*
 * Collects display rows for a character sheet as three parallel lists of name, value text and
 * format string. Rows come either from a stat looked up in game data or from custom strings, and
 * every add appends to all three lists so an index refers to one row.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterSheet
{
	public List<string> names;
	public List<string> values;
	public List<string> formats;

	public CharacterSheet()
	{
		names = new List<string>();
		values = new List<string>();
		formats = new List<string>();
	}

	public void dispose()
	{
		names = null;
		values = null;
		formats = null;
	}

	public void addValue(CHARACTER_STAT pStat, bool pIgnoreIfZero = false)
	{
		CharacterStat lStat = ConstantsPlayer.instance.gameData.getStatData(pStat);

		// With pIgnoreIfZero set, a stat whose raw value still equals its base value is skipped,
		// whatever that base is.
		if (!pIgnoreIfZero || !lStat.isDefaultValue())
		{
			addValueCustom(lStat.name(), string.Format(lStat.format(), lStat.rawValue), "{0} :");
		}
	}

	public void addValueCustom(string pName, string pCustom, string pFormat = "{0}")
	{
		names.Add(pName);
		values.Add(pCustom);
		formats.Add(pFormat);
	}

	public int Length
	{
		get
		{
			return names.Count;
		}
	}
}
