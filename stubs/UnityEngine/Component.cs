// Stand-in for the Unity engine (UnityEngine): Component and Behaviour (enabled, which calls OnEnable/OnDisable).
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;

        // Enabling a component of an active object calls its OnEnable, disabling calls OnDisable.
        public bool enabled
        {
            get { return enabledField; }
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                // Only a MonoBehaviour reaches Runtime.Sync; a Camera here just stores the flag,
                // while in Unity a disabled Camera stops rendering.
                if (this is MonoBehaviour mb) Runtime.Sync(mb);
            }
        }
    }
}
