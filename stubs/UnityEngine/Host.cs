// Stand-in for the Unity engine (UnityEngine): Host, the stand-in's one addition to the engine's surface, for the
// console start and the tests - scene builders, prefabs, running frames, and what the device did.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static partial class Host
    {
        // Every Debug line, URL, intent, scene load and quit goes through Print.
        public static Action<string> Output = Console.WriteLine;
        public static readonly List<string> Lines = new List<string>();
        public static readonly List<string> OpenedUrls = new List<string>();
        public static readonly List<string> Intents = new List<string>();
        public static bool QuitRequested;
        public static string Identifier = "com.example.coloringbook";
        // Application.systemLanguage: the COLORINGBOOK_LANGUAGE environment variable (e.g. Russian), else English.
        public static SystemLanguage Language = Enum.TryParse(Environment.GetEnvironmentVariable("COLORINGBOOK_LANGUAGE"), true, out SystemLanguage l) ? l : SystemLanguage.English;

        static string dataPath;
        // Application.persistentDataPath: set here, else the COLORINGBOOK_DATA environment variable, else ~/.coloringbook.
        public static string DataPath
        {
            get
            {
                return dataPath ?? Environment.GetEnvironmentVariable("COLORINGBOOK_DATA")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".coloringbook");
            }
            set { dataPath = value; }
        }

        public static int Frame { get { return Time.frameCount; } }

        public static void Print(string line)
        {
            Lines.Add(line);
            Output?.Invoke(line);
        }

        // The builder composes the scene with new GameObjects; their Awake/OnEnable run once it returns.
        public static void RegisterScene(string name, Action build) { Runtime.scenes[name] = build; }

        // The prefab becomes an asset: out of the scene, no lifecycle calls; Resources.Load(path) returns it.
        public static void RegisterPrefab(string resourcesPath, GameObject prefab)
        {
            Runtime.MakeAsset(prefab);
            Runtime.prefabs[resourcesPath.Replace('\\', '/').Trim('/')] = prefab;
        }

        // Any other asset (a texture, a sprite) that Resources.Load and LoadAll return under that path.
        public static void RegisterAsset(string resourcesPath, Object asset)
        {
            Runtime.prefabs[resourcesPath.Replace('\\', '/').Trim('/')] = asset;
        }

        // A GameObject that is an asset from the start, so components added to it (and to children put under it
        // before they get any) get no lifecycle calls.
        public static GameObject NewPrefab(string name)
        {
            var go = new GameObject(name);
            go.isAsset = true;
            return go;
        }

        // Loads the scene at once (for the start and the tests), running nothing else.
        public static void LoadScene(string name) { Runtime.LoadNow(name); }

        // Runs n frames, stopping early once the game asked to quit.
        public static void RunFrames(int n)
        {
            for (int i = 0; i < n && !QuitRequested; i++) Runtime.Step();
        }

        // Destroys every scene object (DontDestroyOnLoad ones too), clears pending coroutines, invokes and loads, the
        // clock, the device records and the output lines; registered scenes and prefabs stay.
        public static void Reset()
        {
            Runtime.Reset(false);
            Resources.ClearCache();
            Lines.Clear();
            OpenedUrls.Clear();
            Intents.Clear();
            QuitRequested = false;
        }

        // Reset, and the registered scenes and prefabs go too.
        public static void ResetAll()
        {
            Reset();
            Runtime.Reset(true);
        }
    }
}
