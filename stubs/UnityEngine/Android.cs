// Stand-in for the Unity engine (UnityEngine): AndroidJavaClass / AndroidJavaObject as a small model of the phone's
// Java objects the scripts touch - Intent, Uri, java.io.File, a package manager with no apps, and the current
// activity, whose startActivity records and prints the intent.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;
        // The Java object's state: fields by name ("action", "type", "uri", "path", ...).
        protected readonly Dictionary<string, object> fields = new Dictionary<string, object>();
        // An Intent's extras, in the order they were put.
        readonly List<KeyValuePair<string, object>> extras = new List<KeyValuePair<string, object>>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            // Constructor arguments are read only for java.io.File (its path) and an Intent (its
            // action); for every other class they are ignored, where Unity would pass them on to
            // the Java constructor.
            if (className == "java.io.File") fields["path"] = (string)args[0];
            else if (className == "android.content.Intent" && args.Length > 0) fields["action"] = (string)args[0];
        }

        /// <summary>
        /// Releases nothing, unlike Unity, where Dispose frees the underlying Java object
        /// reference.
        /// </summary>
        public void Dispose() { }

        public T Get<T>(string fieldName) { return (T)fields[fieldName]; }

        public void Call(string methodName, params object[] args) { Invoke(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return (T)Invoke(methodName, args); }

        object Invoke(string method, object[] args)
        {
            switch (className + "." + method)
            {
                case "android.content.Intent.setAction": fields["action"] = args[0]; return this;
                case "android.content.Intent.setType": fields["type"] = args[0]; return this;
                case "android.content.Intent.putExtra":
                    var extra = new KeyValuePair<string, object>((string)args[0], args[1]);
                    int at = extras.FindIndex(e => e.Key == extra.Key);
                    if (at < 0) extras.Add(extra); else extras[at] = extra;
                    return this;
                case "android.net.Uri.toString": return fields["uri"];
                case "java.io.File.exists": return File.Exists((string)fields["path"]) || Directory.Exists((string)fields["path"]);
                case "java.io.File.getPath": return fields["path"];
                case "android.app.Activity.getPackageManager": return new AndroidJavaObject("android.content.pm.PackageManager");
                // No activity starts: the intent is only described, added to Host.Intents and
                // printed, where on a device Unity would hand it to Android to launch.
                case "android.app.Activity.startActivity":
                    string desc = ((AndroidJavaObject)args[0]).Describe();
                    Host.Intents.Add(desc);
                    Host.Print("INTENT " + desc);
                    return null;
                // No apps are installed on this phone.
                case "android.content.pm.PackageManager.getInstalledPackages": return new AndroidJavaObject("java.util.List");
                case "java.util.List.size": return 0;
                case "java.util.List.get": throw new AndroidJavaException("java.lang.IndexOutOfBoundsException: Index: " + args[0] + ", Size: 0");
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: no method " + method + " in class " + className);
        }

        /// <summary>An intent as one line: action, type and extras (a chooser's inner intent described in place).</summary>
        internal string Describe()
        {
            if (className == "android.net.Uri" || className == "java.io.File") return (string)(fields.ContainsKey("uri") ? fields["uri"] : fields["path"]);
            var parts = new List<string>();
            if (fields.TryGetValue("action", out object action)) parts.Add("act=" + action);
            if (fields.TryGetValue("type", out object type)) parts.Add("typ=" + type);
            if (extras.Count > 0)
                parts.Add("extras={" + string.Join(", ", extras.Select(e => e.Key + "=" + (e.Value is AndroidJavaObject o ? o.Describe() : Escape(e.Value)))) + "}");
            return "Intent { " + string.Join(" ", parts) + " }";
        }

        static string Escape(object v) { return (v == null ? "null" : v.ToString()).Replace("\n", "\\n"); }

        internal static AndroidJavaObject Uri(string text)
        {
            var uri = new AndroidJavaObject("android.net.Uri");
            uri.fields["uri"] = text;
            return uri;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        static readonly AndroidJavaObject activity = new AndroidJavaObject("android.app.Activity");

        public T GetStatic<T>(string fieldName)
        {
            switch (className + "." + fieldName)
            {
                case "android.content.Intent.ACTION_SEND": return (T)(object)"android.intent.action.SEND";
                case "android.content.Intent.EXTRA_STREAM": return (T)(object)"android.intent.extra.STREAM";
                case "android.content.Intent.EXTRA_TEXT": return (T)(object)"android.intent.extra.TEXT";
                case "android.content.Intent.EXTRA_SUBJECT": return (T)(object)"android.intent.extra.SUBJECT";
                case "com.unity3d.player.UnityPlayer.currentActivity": return (T)(object)activity;
            }
            throw new AndroidJavaException("java.lang.NoSuchFieldError: no static field " + fieldName + " in class " + className);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            switch (className + "." + methodName)
            {
                case "android.net.Uri.parse": return (T)(object)Uri((string)args[0]);
                case "android.net.Uri.fromFile": return (T)(object)Uri("file://" + ((AndroidJavaObject)args[0]).Get<string>("path"));
                case "android.content.Intent.createChooser":
                    var chooser = new AndroidJavaObject("android.content.Intent", "android.intent.action.CHOOSER");
                    chooser.Call<AndroidJavaObject>("putExtra", "android.intent.extra.INTENT", args[0]);
                    chooser.Call<AndroidJavaObject>("putExtra", "android.intent.extra.TITLE", args[1]);
                    return (T)(object)chooser;
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: no static method " + methodName + " in class " + className);
        }
    }
}
