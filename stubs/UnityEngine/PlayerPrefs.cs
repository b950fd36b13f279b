// Stand-in for UnityEngine.PlayerPrefs (Unity engine): preferences kept in memory for the process.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			object value;
			return PlayerPrefs.values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			PlayerPrefs.values[key] = value;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			object value;
			return PlayerPrefs.values.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
		}

		public static void SetFloat(string key, float value)
		{
			PlayerPrefs.values[key] = value;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			object value;
			return PlayerPrefs.values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			PlayerPrefs.values[key] = value;
		}

		public static void DeleteAll()
		{
			PlayerPrefs.values.Clear();
		}

		// Kept in memory: there is nothing more to write.
		public static void Save()
		{
		}
	}
}
