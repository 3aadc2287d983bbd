// Stand-in for Unity's engine (UnityEngine): PlayerPrefs, kept in memory and in a text file
// (PlayerPrefs.txt under Application.persistentDataPath, one "type<TAB>key<TAB>value" a line).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, int> _values;
		static Dictionary<string, int> Values { get { if (_values == null) Load(); return _values; } }
		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int i) ? i : defaultValue;
		/// <summary>
		/// Writes the whole file on every call, unlike Unity, which keeps changes in memory until
		/// Save is called or the application quits.
		/// </summary>
		public static void SetInt(string key, int value) { Values[key] = value; Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }

		public static void Save()
		{
			var sb = new StringBuilder();
			foreach (var kv in Values)
				sb.Append('i').Append('\t').Append(Esc(kv.Key)).Append('\t').Append(kv.Value.ToString(CultureInfo.InvariantCulture)).Append('\n');
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, sb.ToString());
		}

		internal static void Load()
		{
			_values = new Dictionary<string, int>();
			if (!File.Exists(FilePath)) return;
			foreach (var line in File.ReadAllLines(FilePath))
			{
				var p = line.Split('\t');
				if (p.Length != 3) continue;
				if (p[0] == "i" && int.TryParse(Unesc(p[2]), NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) _values[Unesc(p[1])] = i;
			}
		}

		static string Esc(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unesc(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 >= s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}
	}
}
