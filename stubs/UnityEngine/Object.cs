// Stand-in for the Unity engine (UnityEngine): Object, the base of every engine object, with Instantiate (a copy of the
// whole hierarchy and its components' fields), Destroy, DontDestroyOnLoad and the object searches.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

        // A destroyed object compares equal to null, as in Unity.
        internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static T Instantiate<T>(T original) where T : Object
        {
            Transform t = Cloner.TransformOf(original);
            return t == null ? Cloner.CopyAsset(original) : Cloner.Instantiate(original, null, true, t.position, t.rotation);
        }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return Instantiate(original, parent, false); }
        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
        {
            Transform t = Cloner.TransformOf(original);
            return t == null ? Cloner.CopyAsset(original) : Cloner.Instantiate(original, parent, instantiateInWorldSpace, t.position, t.rotation);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Cloner.Instantiate(original, null, true, position, rotation);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return Cloner.Instantiate(original, parent, true, position, rotation);
        }

        // As in Unity the object goes at the end of the frame (or after t seconds).
        public static void Destroy(Object obj, float t = 0f) { Runtime.QueueDestroy(obj, t); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Unity applies DontDestroyOnLoad only to root GameObjects or components on root
            // GameObjects, and only warns for any other object; this stub instead marks the root
            // above a child, so LoadNow spares that root and its whole hierarchy.
            if (go != null) go.transform.root.gameObject.dontDestroy = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            Object[] all = FindObjectsOfType(typeof(T));
            T[] result = new T[all.Length];
            Array.Copy(all, result, all.Length);
            return result;
        }
        // Components (or GameObjects) on the active scene objects, DontDestroyOnLoad ones included, no prefabs.
        public static Object[] FindObjectsOfType(Type type)
        {
            var result = new List<Object>();
            foreach (GameObject go in Runtime.objects)
            {
                if (!go.inScene || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) result.Add(go);
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c) && !c.destroyed) result.Add(c);
            }
            return result.ToArray();
        }
    }

    // Instantiate's copy: every GameObject and component of the hierarchy, then every field of the components, with
    // references to objects inside the copied hierarchy pointing at their copies.
    internal static class Cloner
    {
        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static Transform TransformOf(Object o)
        {
            if (Object.IsNull(o)) throw new ArgumentException("The Object you want to instantiate is null.");
            return (o as GameObject)?.transform ?? (o as Component)?.transform;
        }

        // Objects that are not in a hierarchy (textures, materials...) are copied field by field.
        internal static T CopyAsset<T>(T original) where T : Object
        {
            // MemberwiseClone is a shallow copy, so arrays, lists and other reference fields of
            // the asset are shared with the original here. Unity's Instantiate gives the copy its
            // own copies of serialized fields.
            var copy = (T)memberwiseClone.Invoke(original, null);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        internal static T Instantiate<T>(T original, Transform parent, bool world, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = (TransformOf(original)).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyTree(source, map);
            root.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            if (parent != null) root.transform.Attach(parent);
            if (world)
            {
                root.transform.position = position;
                root.transform.rotation = rotation;
            }
            Runtime.Refresh(root);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name);
            go.tag = src.tag;
            go.layer = src.layer;
            go.selfActive = src.activeSelf;
            map[src] = go;
            Transform st = src.transform;
            if (st.GetType() != typeof(Transform)) go.SetTransform((Transform)Runtime.CreateComponent(st.GetType()));
            Transform t = go.transform;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            map[st] = t;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = Runtime.CreateComponent(c.GetType());
                go.AddCreated(copy);
                map[c] = copy;
            }
            foreach (Transform child in st.children)
                CopyTree(child.gameObject, map).transform.Attach(t);
            return go;
        }

        // The engine's own bookkeeping (parent links, lifecycle state) is not copied; everything declared below it is.
        static bool IsCore(Type t)
        {
            return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
                || t == typeof(MonoBehaviour) || t == typeof(Transform);
        }

        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour b) ((Behaviour)dst).enabledField = b.enabledField;
            for (Type t = src.GetType(); !IsCore(t); t = t.BaseType)
                CopyDeclared(t, src, dst, map, 0);
        }

        static void CopyDeclared(Type t, object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in t.GetFields(Fields))
            {
                // Every field is copied here, private ones too, unless it is marked NonSerialized.
                // Unity copies only public and SerializeField fields, so its copies keep the
                // initial values of other private fields.
                if (f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                if (TryCopy(f.GetValue(src), map, depth, out object value)) f.SetValue(dst, value);
            }
        }

        // False means: leave the copy's own value (types Unity does not serialize, such as dictionaries and delegates).
        static bool TryCopy(object v, Dictionary<Object, Object> map, int depth, out object result)
        {
            result = v;
            if (v == null || v is string) return true;
            if (v is Object o)
            {
                if (map.TryGetValue(o, out Object mapped)) result = mapped;
                return true;
            }
            if (v is UnityEventBase e)
            {
                result = e.CloneRemapped(x => x is Object ox && map.TryGetValue(ox, out Object mx) ? mx : x);
                return true;
            }
            Type type = v.GetType();
            if (type.IsValueType) return true;
            if (v is Array a)
            {
                Type element = type.GetElementType();
                if (element.IsValueType || a.Rank != 1) { result = a.Clone(); return true; }
                Array copy = Array.CreateInstance(element, a.Length);
                for (int i = 0; i < a.Length; i++)
                    copy.SetValue(TryCopy(a.GetValue(i), map, depth + 1, out object item) ? item : a.GetValue(i), i);
                result = copy;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)v)
                    list.Add(TryCopy(item, map, depth + 1, out object c) ? c : item);
                result = list;
                return true;
            }
            if (v is Delegate || (type.Namespace ?? "").StartsWith("System")) return false;
            // A class without Serializable, or one nested eight levels deep, falls through with
            // the original reference, so the copy shares the object. Unity does not serialize such
            // a class, so its copy keeps its own value.
            if (type.IsDefined(typeof(SerializableAttribute), false) && depth < 8)
            {
                object copy = RuntimeHelpers.GetUninitializedObject(type);
                for (Type t = type; t != typeof(object); t = t.BaseType)
                    CopyDeclared(t, v, copy, map, depth + 1);
                result = copy;
            }
            return true;
        }
    }
}
