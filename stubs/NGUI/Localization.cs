// Stand-in for NGUI's Localization: reads the game's table (Resources/Localization, NGUI's CSV: a header
// `KEY,<language>,...` then one key a line) once, and answers a key in the current language, else the key itself.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
	private static Dictionary<string, string[]> mDictionary;

	private static string[] mLanguages;

	private static int mLanguageIndex;

	// Setting a language the table does not hold keeps the current one.
	public static string language
	{
		get
		{
			Localization.Load();
			return (Localization.mLanguages.Length > 0) ? Localization.mLanguages[Localization.mLanguageIndex] : null;
		}
		set
		{
			Localization.Load();
			int index = Array.IndexOf(Localization.mLanguages, value);
			if (index >= 0)
			{
				Localization.mLanguageIndex = index;
			}
		}
	}

	// A value missing in the current language falls back to the first language, then to the key.
	public static string Get(string key)
	{
		Localization.Load();
		string[] values;
		if (Localization.mDictionary.TryGetValue(key, out values))
		{
			string s = (Localization.mLanguageIndex < values.Length) ? values[Localization.mLanguageIndex] : null;
			if (string.IsNullOrEmpty(s) && values.Length > 0)
			{
				s = values[0];
			}
			if (!string.IsNullOrEmpty(s))
			{
				return s;
			}
		}
		return key;
	}

	private static void Load()
	{
		if (Localization.mDictionary == null)
		{
			Localization.LoadCSV(Resources.Load("Localization") as TextAsset);
		}
	}

	// Replaces the table with the asset's; the current language stays when the new table has it.
	public static bool LoadCSV(TextAsset asset)
	{
		string current = (Localization.mLanguages != null && Localization.mLanguages.Length > 0) ? Localization.mLanguages[Localization.mLanguageIndex] : null;
		List<List<string>> rows = Localization.ReadCsv((asset != null) ? asset.text : string.Empty);
		Localization.mDictionary = new Dictionary<string, string[]>();
		Localization.mLanguages = new string[0];
		for (int i = 0; i < rows.Count; i++)
		{
			List<string> row = rows[i];
			string[] values = row.GetRange(1, row.Count - 1).ToArray();
			if (i == 0)
			{
				Localization.mLanguages = values;
			}
			else if (row[0].Length > 0)
			{
				Localization.mDictionary[row[0]] = values;
			}
		}
		Localization.mLanguageIndex = Math.Max(0, Array.IndexOf(Localization.mLanguages, current));
		return rows.Count > 0;
	}

	// Fields are split by commas; a quoted field may hold commas, line breaks and doubled quotes.
	private static List<List<string>> ReadCsv(string text)
	{
		List<List<string>> rows = new List<List<string>>();
		List<string> row = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;
		text = text.TrimStart('\uFEFF') + "\n";
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (quoted)
			{
				if (c != '"')
				{
					field.Append(c);
				}
				else if (i + 1 < text.Length && text[i + 1] == '"')
				{
					field.Append('"');
					i++;
				}
				else
				{
					quoted = false;
				}
			}
			else if (c == '"')
			{
				quoted = true;
			}
			else if (c == ',')
			{
				row.Add(field.ToString());
				field.Clear();
			}
			else if (c == '\n')
			{
				row.Add(field.ToString());
				field.Clear();
				if (row.Count > 1 || row[0].Length > 0)
				{
					rows.Add(row);
				}
				row = new List<string>();
			}
			else if (c != '\r')
			{
				field.Append(c);
			}
		}
		return rows;
	}
}
