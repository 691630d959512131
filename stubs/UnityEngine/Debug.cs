// Stand-in for the Unity engine (UnityEngine): Debug, whose lines go to the host's output.
namespace UnityEngine
{
    public static class Debug
    {
        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
        public static void Log(object message) { Host.Print(Text(message)); }
        public static void LogWarning(object message) { Host.Print("WARNING: " + Text(message)); }
        public static void LogError(object message) { Host.Print("ERROR: " + Text(message)); }
    }
}
