// Stand-in for the Unity engine (UnityEngine): Application - data folder, identity, language, level loading, and the
// device actions (OpenURL, Quit) recorded by the host.
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string path = Host.DataPath;
                Directory.CreateDirectory(path);
                return path;
            }
        }
        public static string identifier { get { return Host.Identifier; } }
        public static SystemLanguage systemLanguage { get { return Host.Language; } }
        public static string loadedLevelName { get { return Runtime.activeScene; } }

        // Loads at the end of the current frame, as SceneManager.LoadScene.
        public static void LoadLevel(string name) { Runtime.RequestLoad(name); }

        // The phone's browser would receive the URL.
        public static void OpenURL(string url)
        {
            Host.OpenedUrls.Add(url);
            Host.Print("URL " + url);
        }

        public static void Quit()
        {
            Host.QuitRequested = true;
            Host.Print("QUIT");
        }
    }
}
