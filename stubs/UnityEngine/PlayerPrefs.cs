// Stand-in for Unity's PlayerPrefs (engine not in the repo): int/float settings kept in a text file under Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // Each key holds a type letter (i, f, s) and its value as text.
        static Dictionary<string, (char type, string value)> prefs;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, (char, string)> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, (char, string)>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        var parts = line.Split('\t');
                        if (parts.Length == 3 && parts[0].Length == 1) prefs[Unescape(parts[1])] = (parts[0][0], Unescape(parts[2]));
                    }
                return prefs;
            }
        }
        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Every set rewrites the whole file at once; Unity keeps changes in memory until Save is
        /// called or the application quits.
        /// </summary>
        static void Set(string key, char type, string value) { Prefs[key] = (type, value); Save(); }
        static string Get(string key, char type) => Prefs.TryGetValue(key, out var e) && e.Item1 == type ? e.Item2 : null;

        public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture));
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) { var v = Get(key, 'i'); return v != null ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) { var v = Get(key, 'f'); return v != null ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static void DeleteAll() { Prefs.Clear(); Save(); }
        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var kv in Prefs) sb.Append(kv.Value.Item1).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value.Item2)).Append('\n');
            File.WriteAllText(FilePath, sb.ToString());
        }
        /// Forgets the in-memory copy; the next use reads the file again.
        internal static void Unload() => prefs = null;
    }
}
