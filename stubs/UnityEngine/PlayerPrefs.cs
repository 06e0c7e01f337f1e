// Stand-in for the Unity engine: UnityEngine.PlayerPrefs, small named settings kept in
// prefs.json in Application.persistentDataPath; read on first use, written by Save (and on quit).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private const string _FILE = "prefs.json";
		private const string _INT = "int";
		private const string _STRING = "string";

		/// <summary>Key to [type, value as invariant text].</summary>
		private static Dictionary<string, string[]> _values;

		private static string _path { get { return Path.Combine(Application.persistentDataPath, _FILE); } }

		private static Dictionary<string, string[]> _all
		{
			get
			{
				if (_values == null)
				{
					_values = File.Exists(_path)
						? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(_path))
						: new Dictionary<string, string[]>();
				}
				return _values;
			}
		}

		//===========================================================================================
		// Values
		//===========================================================================================

		public static void SetInt(string pKey, int pValue) { _all[pKey] = new string[] { _INT, pValue.ToString(CultureInfo.InvariantCulture) }; }

		/// <summary>The int kept under pKey, or pDefault if there is none or it is not an int.</summary>
		public static int GetInt(string pKey, int pDefault = 0)
		{
			string tValue = _get(pKey, _INT);
			return tValue == null ? pDefault : int.Parse(tValue, CultureInfo.InvariantCulture);
		}

		public static string GetString(string pKey, string pDefault = "")
		{
			string tValue = _get(pKey, _STRING);
			return tValue ?? pDefault;
		}

		public static bool HasKey(string pKey) { return _all.ContainsKey(pKey); }
		public static void DeleteKey(string pKey) { _all.Remove(pKey); }

		private static string _get(string pKey, string pType)
		{
			string[] tEntry;
			if (!_all.TryGetValue(pKey, out tEntry) || tEntry.Length != 2 || tEntry[0] != pType) return null;
			return tEntry[1];
		}

		//===========================================================================================
		// File
		//===========================================================================================

		/// <summary>Writes every value to the file.</summary>
		public static void Save()
		{
			File.WriteAllText(_path, JsonSerializer.Serialize(_all, new JsonSerializerOptions { WriteIndented = true }));
		}

		/// <summary>Drops the values in memory (after the data folder changes); the next use reads the file.</summary>
		internal static void _forget() { _values = null; }
	}
}
