// Stand-in for the Unity engine (UnityEngine): the player loop - scene objects, lifecycle calls found by reflection
// (private ones too), the frame, Invoke, Destroy and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Runtime
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();        // creation order
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        internal static string activeScene = "";
        internal static int building;        // > 0 while a scene builder runs: Awake/OnEnable wait until it ends
        internal static bool endOfFrame;     // in the WaitForEndOfFrame part of the frame

        static string pendingScene;
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        static readonly List<Invocation> invokes = new List<Invocation>();

        class Invocation { public MonoBehaviour target; public string method; public double at; }

        // ---- reflection ----
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        // The parameterless method of that name declared on the script's class or a base class, any access.
        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue(type, out var byName)) methods[type] = byName = new Dictionary<string, MethodInfo>();
            if (byName.TryGetValue(name, out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return byName[name] = m;
        }

        // An exception in one callback is logged and the frame goes on.
        internal static object Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = Method(mb.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(mb, null); }
            catch (TargetInvocationException e) { Host.Print("ERROR: " + e.InnerException); }
            return null;
        }

        internal static Component CreateComponent(Type type)
        {
            try { return (Component)Activator.CreateInstance(type, true); }
            catch (MissingMethodException) { return (Component)RuntimeHelpers.GetUninitializedObject(type); }
        }

        // ---- lifecycle ----
        // Brings every script of go and its children in line with its state: Awake once the object is active in the
        // scene, OnEnable/OnDisable as it turns on or off; deactivating stops its coroutines.
        internal static void Refresh(GameObject go)
        {
            // Unity runs Awake inside Instantiate, but here anything created while a scene builder
            // runs waits until the build ends. RefreshRoots then calls Awake and OnEnable for it.
            if (building > 0 || go.destroyed) return;
            var tree = new List<Transform>();
            go.transform.CollectTree(tree);
            foreach (Transform t in tree)
                foreach (Component c in t.gameObject.components.ToArray())
                    if (c is MonoBehaviour mb) Sync(mb);
        }

        internal static void Sync(MonoBehaviour mb)
        {
            if (building > 0 || mb.destroyed) return;
            GameObject go = mb.gameObject;
            if (!mb.awoken && go.inScene && go.activeInHierarchy)
            {
                mb.awoken = true;
                Call(mb, "Awake");
                if (mb.destroyed) return;
            }
            bool active = go.inScene && go.activeInHierarchy;
            bool shouldBeOn = active && mb.awoken && mb.enabled;
            if (shouldBeOn && !mb.on) { mb.on = true; Call(mb, "OnEnable"); }
            else if (!shouldBeOn && mb.on) { mb.on = false; Call(mb, "OnDisable"); }
            if (!active) Coroutines.StopAll(mb);
        }

        // Scene objects whose Awake/OnEnable waited for the scene builder to finish.
        static void RefreshRoots()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parentT == null && go.inScene) Refresh(go);
        }

        // ---- the frame ----
        internal static void Step()
        {
            Time.Advance();
            Input.BeginFrame();
            endOfFrame = false;
            for (int pass = 0; pass < 10; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (!mb.on || mb.started) continue;
                    any = true;
                    mb.started = true;
                    if (Call(mb, "Start") is IEnumerator routine) mb.StartCoroutine(routine);
                }
                if (!any) break;
            }
            RunInvokes();
            // No FixedUpdate is ever called, and there is no physics step or physics callback,
            // unlike Unity's player loop.
            CallAll("Update");
            Coroutines.Run();
            CallAll("LateUpdate");
            // OnGUI runs once per frame here; Unity calls it once for each GUI event, several
            // times a frame.
            CallAll("OnGUI");
            endOfFrame = true;
            Coroutines.Run();
            ScreenCapture.WritePending();
            endOfFrame = false;
            ProcessDestroyQueue();
            ProcessLoads();
            Input.EndFrame();
        }

        static void CallAll(string name)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.on && mb.started && !mb.destroyed && Method(mb.GetType(), name) != null) Call(mb, name);
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour mb, string method, float delay)
        {
            invokes.Add(new Invocation { target = mb, method = method, at = Time.now + Math.Max(0f, delay) });
        }

        static void RunInvokes()
        {
            foreach (Invocation inv in invokes.ToArray())
            {
                if (inv.target.destroyed) { invokes.Remove(inv); continue; }
                if (Time.now < inv.at - 1e-6) continue;
                invokes.Remove(inv);
                if (Method(inv.target.GetType(), inv.method) == null)
                    Host.Print("ERROR: Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
                else Call(inv.target, inv.method);
            }
        }

        // ---- Destroy ----
        internal static void QueueDestroy(Object obj, float delay)
        {
            if (!Object.IsNull(obj)) destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.now + delay));
        }

        static void ProcessDestroyQueue()
        {
            while (true)
            {
                int i = destroyQueue.FindIndex(d => d.Value <= Time.now + 1e-6);
                if (i < 0) return;
                Object obj = destroyQueue[i].Key;
                destroyQueue.RemoveAt(i);
                DestroyNow(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            if (obj is GameObject go) DestroyTree(go, true);
            else if (obj is Transform) Host.Print("ERROR: Can't destroy Transform component of '" + obj.name + "'.");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb) TearDown(new[] { mb });
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                behaviours.RemoveAll(b => b.destroyed);
            }
            else obj.destroyed = true;
        }

        static void TearDown(IList<MonoBehaviour> scripts)
        {
            foreach (MonoBehaviour mb in scripts)
                if (mb.on) { mb.on = false; Call(mb, "OnDisable"); }
            foreach (MonoBehaviour mb in scripts)
                if (mb.awoken) Call(mb, "OnDestroy");
        }

        // OnDisable then OnDestroy for the scripts of go and its children (unless silent), then the objects are gone.
        static void DestroyTree(GameObject go, bool callbacks)
        {
            var tree = new List<Transform>();
            go.transform.CollectTree(tree);
            var scripts = new List<MonoBehaviour>();
            foreach (Transform t in tree)
                foreach (Component c in t.gameObject.components)
                    if (c is MonoBehaviour mb) scripts.Add(mb);
            if (callbacks) TearDown(scripts);
            go.transform.Attach(null);
            foreach (Transform t in tree)
            {
                t.gameObject.destroyed = true;
                foreach (Component c in t.gameObject.components) c.destroyed = true;
            }
            foreach (MonoBehaviour mb in scripts) Coroutines.StopAll(mb);
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        // ---- scenes ----
        internal static void RequestLoad(string name) { pendingScene = name; }

        internal static AsyncOperation RequestLoadAsync(string name)
        {
            if (!scenes.ContainsKey(name)) { NotInBuild(name); return null; }
            // An async load here is always ready on the next frame, whatever the scene. In Unity,
            // how long a load takes depends on the scene.
            var op = new AsyncOperation { sceneName = name, readyFrame = Time.frameCount + 1 };
            loads.Add(op);
            return op;
        }

        static void NotInBuild(string name)
        {
            Host.Print("ERROR: Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
        }

        // At the end of the frame: a LoadScene asked for, or an async load that is ready and allowed to activate.
        static void ProcessLoads()
        {
            foreach (AsyncOperation op in loads.ToArray())
            {
                if (Time.frameCount < op.readyFrame) continue;
                op.progress = 0.9f;
                if (!op.allowSceneActivation) continue;
                loads.Remove(op);
                LoadNow(op.sceneName);
                op.progress = 1f;
                op.isDone = true;
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadNow(name);
            }
        }

        // The current scene's objects go (all but DontDestroyOnLoad ones) and the registered builder composes the new
        // scene; its objects get Awake/OnEnable once it is built, Start on the next frame.
        internal static void LoadNow(string name)
        {
            if (!scenes.TryGetValue(name, out Action build)) { NotInBuild(name); return; }
            Host.Print("SCENE " + name);
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parentT == null && !go.isAsset && !go.dontDestroy) DestroyTree(go, true);
            activeScene = name;
            building++;
            try { build(); }
            catch (Exception e) { Host.Print("ERROR: " + e); }
            finally { building--; }
            RefreshRoots();
            ProcessDestroyQueue();
        }

        // Registered prefabs are assets: out of the scene, no lifecycle.
        internal static void MakeAsset(GameObject go)
        {
            go.transform.Attach(null);
            go.isAsset = true;
            var tree = new List<Transform>();
            go.transform.CollectTree(tree);
            foreach (Transform t in tree)
                foreach (Component c in t.gameObject.components)
                    if (c is MonoBehaviour mb) { mb.on = false; Coroutines.StopAll(mb); }
        }

        // Clears the objects (assets too when all), pending work and the clock.
        internal static void Reset(bool all)
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parentT == null && (all || !go.isAsset)) DestroyTree(go, false);
            Coroutines.Clear();
            ScreenCapture.pending.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            loads.Clear();
            pendingScene = null;
            activeScene = "";
            building = 0;
            Time.Reset();
            if (all) { scenes.Clear(); prefabs.Clear(); }
        }
    }
}
