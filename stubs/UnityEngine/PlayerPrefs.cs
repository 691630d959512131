// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, kept in persistentDataPath/PlayerPrefs.txt so they outlive
// a restart. One line per key: type (i, f, s), key and value separated by tabs, with \ \t \n \r escaped.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, KeyValuePair<char, string>> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Host.DataPath, "PlayerPrefs.txt"); } }

        // Loaded on first use, and again when the data folder changes.
        static Dictionary<string, KeyValuePair<char, string>> Values
        {
            get
            {
                string path = FilePath;
                if (values != null && loadedFrom == path) return values;
                values = new Dictionary<string, KeyValuePair<char, string>>();
                loadedFrom = path;
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        string[] parts = line.Split('\t');
                        if (parts.Length == 3 && parts[0].Length == 1)
                            values[Unescape(parts[1])] = new KeyValuePair<char, string>(parts[0][0], Unescape(parts[2]));
                    }
                return values;
            }
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }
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

        static void Set(string key, char type, string value)
        {
            Values[key] = new KeyValuePair<char, string>(type, value);
            // Every Set, DeleteKey and DeleteAll rewrites the whole file at once; Unity keeps
            // changes in memory until Save is called or the application quits.
            Save();
        }
        static bool TryGet(string key, char type, out string value)
        {
            value = null;
            return Values.TryGetValue(key, out var v) && v.Key == type && (value = v.Value) != null;
        }

        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return TryGet(key, 'i', out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }
        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return TryGet(key, 'f', out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }
        public static string GetString(string key, string defaultValue = "")
        {
            return TryGet(key, 's', out string v) ? v : defaultValue;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }

        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var pair in Values)
                sb.Append(pair.Value.Key).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(pair.Value.Value)).Append('\n');
            Directory.CreateDirectory(Host.DataPath);
            File.WriteAllText(FilePath, sb.ToString());
        }
    }
}
