// Stand-in for the Unity engine (UnityEngine): GameObject, its components, activity and the tag and name searches.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool selfActive = true;
        internal bool isAsset;      // a registered prefab: out of the scene, no lifecycle
        internal bool dontDestroy;  // survives scene loads (set on roots)

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            SetTransform(new Transform());
            Runtime.objects.Add(this);
        }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }

        public bool activeSelf { get { return selfActive; } }
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parentT)
                    if (!t.gameObject.selfActive) return false;
                return true;
            }
        }
        internal bool inScene { get { return !destroyed && !transform.root.gameObject.isAsset; } }

        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            selfActive = value;
            Runtime.Refresh(this);
        }

        internal void SetTransform(Transform t)
        {
            t.gameObject = this;
            if (transform == null) components.Insert(0, t);
            else components[0] = t;
            transform = t;
        }

        internal void AddCreated(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb) Runtime.behaviours.Add(mb);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default(T);
        }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var result = new List<T>();
            if (includeInactive || activeInHierarchy) Collect(transform, includeInactive, result);
            return result.ToArray();
        }
        static void Collect<T>(Transform t, bool includeInactive, List<T> result)
        {
            foreach (Component c in t.gameObject.components)
                if (c is T x) result.Add(x);
            foreach (Transform child in t.children)
                if (includeInactive || child.gameObject.selfActive) Collect(child, includeInactive, result);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            // Asking for a plain Transform returns the existing one, where Unity refuses a second
            // Transform and returns null; asking for a RectTransform swaps out the plain
            // Transform, as Unity does.
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(transform is RectTransform)) SwapToRect();
                return transform;
            }
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type req in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (req != null && GetComponent(req) == null) AddComponent(req);
            Component c = Runtime.CreateComponent(type);
            AddCreated(c);
            if (c is MonoBehaviour mb) Runtime.Sync(mb);
            return c;
        }

        // The plain Transform becomes a RectTransform keeping its place in the hierarchy and its local values.
        void SwapToRect()
        {
            Transform old = transform;
            var rt = new RectTransform();
            rt.localPosition = old.localPosition;
            rt.localRotation = old.localRotation;
            rt.localScale = old.localScale;
            rt.parentT = old.parentT;
            if (old.parentT != null) old.parentT.children[old.parentT.IndexOf(old)] = rt;
            rt.children.AddRange(old.children);
            foreach (Transform child in rt.children) child.parentT = rt;
            old.children.Clear();
            SetTransform(rt);
            old.destroyed = true;
        }

        static IEnumerable<GameObject> ActiveSceneObjects()
        {
            foreach (GameObject go in Runtime.objects)
                if (go.inScene && go.activeInHierarchy) yield return go;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws a UnityException;
        /// FindGameObjectsWithTag likewise returns an empty array instead of throwing.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in ActiveSceneObjects())
                if (go.tag == tag) return go;
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var result = new List<GameObject>();
            foreach (GameObject go in ActiveSceneObjects())
                if (go.tag == tag) result.Add(go);
            return result.ToArray();
        }
    }
}
