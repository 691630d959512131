// Stand-in for the Unity engine (UnityEngine.SceneManagement): SceneManager and Scene over the host's registered scene builders.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = Runtime.activeScene }; }
        // Loads at the end of the current frame.
        public static void LoadScene(string sceneName) { Runtime.RequestLoad(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Runtime.RequestLoadAsync(sceneName); }
    }
}
