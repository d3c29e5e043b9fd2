// Stand-in for UnityEngine's PlayerPrefs (not the real engine): in memory, saved to PlayerPrefs.txt in the data folder, one "TYPE KEY=VALUE" a line.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;
		static Dictionary<string, object> D => prefs ??= Read();
		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		/// <summary>Loads again from the current data folder.</summary>
		internal static void Load() => prefs = Read();
		static Dictionary<string, object> Read()
		{
			var d = new Dictionary<string, object>();
			if (File.Exists(FilePath))
				foreach (var line in File.ReadAllLines(FilePath))
				{
					int s = line.IndexOf(' '), e = s < 0 ? -1 : line.IndexOf('=', s);
					if (e < 0)
						continue;
					string type = line.Substring(0, s), key = line.Substring(s + 1, e - s - 1), v = line.Substring(e + 1);
					d[key] = type == "int" ? int.Parse(v, Inv) : type == "float" ? float.Parse(v, Inv) : v;
				}
			return d;
		}
		/// <summary>
		/// Only this call writes to disk in this stub, whereas Unity also writes the preferences
		/// itself when the application quits.
		/// </summary>
		public static void Save() => File.WriteAllLines(FilePath, D.OrderBy(p => p.Key, System.StringComparer.Ordinal).Select(p =>
			(p.Value is int ? "int " : p.Value is float ? "float " : "string ") + p.Key + "=" + string.Format(Inv, "{0}", p.Value)));

		public static int GetInt(string key, int defaultValue = 0) => D.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => D.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => D.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => D[key] = value;
		public static void SetFloat(string key, float value) => D[key] = value;
		public static void SetString(string key, string value) => D[key] = value ?? "";
		public static bool HasKey(string key) => D.ContainsKey(key);
		public static void DeleteKey(string key) => D.Remove(key);
		public static void DeleteAll() => D.Clear();
	}
}
