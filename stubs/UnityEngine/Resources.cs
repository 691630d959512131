// Stand-in for the Unity engine (UnityEngine): Resources over the Resources folder beside the program (PNG/JPG files as
// Texture2D or Sprite, text files as TextAsset) and the prefabs the host registered under a path; and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] bytes) { data = bytes; }
        public byte[] bytes { get { return data; } }
        public string text
        {
            get
            {
                bool bom = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF;
                return bom ? Encoding.UTF8.GetString(data, 3, data.Length - 3) : Encoding.UTF8.GetString(data);
            }
        }
    }

    public static class Resources
    {
        static readonly string[] imageExtensions = { ".png", ".jpg", ".jpeg" };
        static readonly string[] textExtensions = { ".txt", ".json", ".bytes", ".sql", ".csv", ".xml", ".html", ".htm", ".yaml" };
        // The same asset comes back on every load, as in Unity.
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }
        static string Normalize(string path) { return path.Replace('\\', '/').Trim('/'); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            path = Normalize(path);
            if (Runtime.prefabs.TryGetValue(path, out Object prefab)) return FromPrefab(prefab, systemTypeInstance);
            string file = Path.Combine(Root, path);
            foreach (string ext in imageExtensions)
                if (File.Exists(file + ext) && LoadFile(file + ext, systemTypeInstance) is Object image) return image;
            foreach (string ext in textExtensions)
                if (File.Exists(file + ext) && LoadFile(file + ext, systemTypeInstance) is Object text) return text;
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            Object[] all = LoadAll(path, typeof(T));
            var result = new T[all.Length];
            Array.Copy(all, result, all.Length);
            return result;
        }
        // Everything in the folder and its subfolders, registered prefabs included, sorted by name in natural order.
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            path = Normalize(path);
            var result = new List<Object>();
            string dir = Path.Combine(Root, path);
            if (Directory.Exists(dir))
            {
                foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
                {
                    Object asset = LoadFile(file, systemTypeInstance);
                    if (asset != null) result.Add(asset);
                }
            }
            else
            {
                Object single = Load(path, systemTypeInstance);
                if (single != null) result.Add(single);
            }
            foreach (var pair in Runtime.prefabs)
                if (path.Length == 0 || pair.Key.StartsWith(path + "/"))
                {
                    Object asset = FromPrefab(pair.Value, systemTypeInstance);
                    if (asset != null) result.Add(asset);
                }
            result.Sort((a, b) => NaturalCompare(a.name, b.name));
            return result.ToArray();
        }

        static Object FromPrefab(Object prefab, Type type)
        {
            if (type.IsInstanceOfType(prefab)) return prefab;
            return typeof(Component).IsAssignableFrom(type) && prefab is GameObject go ? go.GetComponent(type) : null;
        }

        static Object LoadFile(string file, Type type)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            string name = Path.GetFileNameWithoutExtension(file);
            if (Array.IndexOf(imageExtensions, ext) >= 0)
            {
                // Any PNG or JPG loads as a Sprite here, with a centred pivot and 100 pixels per
                // unit. Unity returns a Sprite only when the texture was imported as one, and null
                // otherwise.
                if (type == typeof(Sprite))
                    return Cached(file + "|sprite", () =>
                    {
                        var t = (Texture2D)LoadFile(file, typeof(Texture2D));
                        Sprite s = Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f), 100f);
                        s.name = name;
                        return s;
                    });
                if (type.IsAssignableFrom(typeof(Texture2D)))
                    return Cached(file, () =>
                    {
                        var t = new Texture2D(2, 2);
                        t.LoadImage(File.ReadAllBytes(file));
                        t.name = name;
                        return t;
                    });
            }
            else if (Array.IndexOf(textExtensions, ext) >= 0 && type.IsAssignableFrom(typeof(TextAsset)))
                return Cached(file, () => new TextAsset(File.ReadAllBytes(file)) { name = name });
            return null;
        }

        static Object Cached(string key, Func<Object> load)
        {
            if (!cache.TryGetValue(key, out Object asset) || asset == null) cache[key] = asset = load();
            return asset;
        }

        internal static void ClearCache() { cache.Clear(); }

        // "Image (2)" before "Image (10)".
        static int NaturalCompare(string a, string b)
        {
            int i = 0, j = 0;
            while (i < a.Length && j < b.Length)
            {
                if (char.IsDigit(a[i]) && char.IsDigit(b[j]))
                {
                    int si = i, sj = j;
                    while (i < a.Length && char.IsDigit(a[i])) i++;
                    while (j < b.Length && char.IsDigit(b[j])) j++;
                    string na = a.Substring(si, i - si).TrimStart('0'), nb = b.Substring(sj, j - sj).TrimStart('0');
                    int c = na.Length != nb.Length ? na.Length.CompareTo(nb.Length) : string.CompareOrdinal(na, nb);
                    if (c != 0) return c;
                }
                else
                {
                    int c = char.ToLowerInvariant(a[i]).CompareTo(char.ToLowerInvariant(b[j]));
                    if (c != 0) return c;
                    i++; j++;
                }
            }
            return (a.Length - i).CompareTo(b.Length - j);
        }
    }
}
