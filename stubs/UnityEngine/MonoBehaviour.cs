// Stand-in for the Unity engine (UnityEngine): MonoBehaviour, the base of the game's scripts (coroutines, Invoke, print).
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;   // Awake called
        internal bool on;       // OnEnable called and not yet OnDisable
        internal bool started;  // Start called

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine); }
        public void StopCoroutine(IEnumerator routine) { Coroutines.Stop(this, routine); }
        public void StopCoroutine(Coroutine routine) { if (routine != null && ReferenceEquals(routine.owner, this)) routine.done = true; }
        public void StopAllCoroutines() { Coroutines.StopAll(this); }

        // Calls the method of that name on this component after the delay (scaled time).
        public void Invoke(string methodName, float time) { Runtime.AddInvoke(this, methodName, time); }
    }
}
