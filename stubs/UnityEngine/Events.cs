// Stand-in for the Unity engine (UnityEngine.Events): UnityEvent, UnityEvent<T0>, UnityAction.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        // For Instantiate: the same listeners, each re-bound to remap(its target) (static methods and lambdas without
        // a target stay as they are).
        internal abstract UnityEventBase CloneRemapped(Func<object, object> remap);

        /// <summary>
        /// Listeners added through AddListener are copied and re-bound here, whereas Unity's
        /// Instantiate does not carry such runtime listeners over, so in Unity the copy starts
        /// without them.
        /// </summary>
        internal static List<D> Remap<D>(List<D> listeners, Func<object, object> remap) where D : Delegate
        {
            var result = new List<D>();
            foreach (D d in listeners)
            {
                object target = d.Target == null ? null : remap(d.Target);
                result.Add(target == null || ReferenceEquals(target, d.Target) ? d : (D)Delegate.CreateDelegate(typeof(D), target, d.Method));
            }
            return result;
        }
    }

    /// <summary>
    /// Holds only runtime listeners; Unity's UnityEvent also holds persistent listeners set in the
    /// Inspector, which this stub lacks.
    /// </summary>
    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke()
        {
            foreach (UnityAction a in listeners.ToArray()) a();
        }

        internal override UnityEventBase CloneRemapped(Func<object, object> remap)
        {
            var copy = (UnityEvent)Activator.CreateInstance(GetType(), true);
            copy.listeners = Remap(listeners, remap);
            return copy;
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> a in listeners.ToArray()) a(arg0);
        }

        internal override UnityEventBase CloneRemapped(Func<object, object> remap)
        {
            var copy = (UnityEvent<T0>)Activator.CreateInstance(GetType(), true);
            copy.listeners = Remap(listeners, remap);
            return copy;
        }
    }
}
