// Stand-in for the Unity engine (UnityEngine): coroutines and what they can wait for (yield null, WaitForSeconds,
// WaitForEndOfFrame, WaitUntil, WaitWhile, another coroutine or IEnumerator, AsyncOperation, WWW).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();  // nested IEnumerators run inside
        internal object wait;        // what the innermost routine yielded
        internal int yieldFrame;
        internal bool yieldedAtEnd;
        internal double resumeAt;    // for WaitForSeconds
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    // As in Unity, a custom instruction is an IEnumerator that keeps the coroutine waiting while keepWaiting is true.
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }

    // A scene load from SceneManager.LoadSceneAsync; it completes at the end of a later frame once activation is allowed.
    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        internal int readyFrame;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    // Reads file:// URLs and plain paths at once; there is no network, so other URLs end with an error.
    public class WWW : CustomYieldInstruction, IDisposable
    {
        public WWW(string url)
        {
            this.url = url;
            // A URL with any other scheme, http included, fails at once with an error instead of
            // being downloaded as Unity's WWW does.
            string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url.Contains("://") ? null : url;
            if (path != null && File.Exists(path)) bytes = File.ReadAllBytes(path);
            else
            {
                bytes = new byte[0];
                error = path == null ? "Cannot resolve destination host" : "Couldn't open file " + path;
            }
        }
        public string url { get; }
        public byte[] bytes { get; }
        public string error { get; }
        /// <summary>
        /// Always true, since the constructor has already read the file; in Unity isDone stays
        /// false until the download finishes.
        /// </summary>
        public bool isDone { get { return true; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture
        {
            get
            {
                if (bytes.Length == 0) return new Texture2D(8, 8);
                var t = new Texture2D(2, 2);
                t.LoadImage(bytes);
                return t;
            }
        }
        public override bool keepWaiting { get { return !isDone; } }
        /// <summary>
        /// Does nothing here; in Unity Dispose aborts a running download and frees its resources.
        /// </summary>
        public void Dispose() { }
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> all = new List<Coroutine>();

        // Runs the routine up to its first yield, as Unity does.
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) { Host.Print("ERROR: Coroutine couldn't be started because the routine is null."); return null; }
            if (owner.destroyed || !owner.gameObject.activeInHierarchy)
            {
                Host.Print("ERROR: Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine };
            co.stack.Push(routine);
            all.Add(co);
            Advance(co);
            return co;
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in all)
                if (ReferenceEquals(co.owner, owner) && co.routine == routine) co.done = true;
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in all)
                if (ReferenceEquals(co.owner, owner)) co.done = true;
        }

        internal static void Clear() { all.Clear(); }

        // Resumes every coroutine whose wait is over: in the frame's coroutine step, or in its end (WaitForEndOfFrame).
        internal static void Run()
        {
            foreach (Coroutine co in all.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (Ready(co)) Advance(co);
            }
            all.RemoveAll(c => c.done);
        }

        static bool Ready(Coroutine co)
        {
            object w = co.wait;
            if (w is WaitForEndOfFrame) return Runtime.endOfFrame && (co.yieldFrame < Time.frameCount || !co.yieldedAtEnd);
            if (Runtime.endOfFrame) return false;
            if (w is Coroutine other) return other.done;
            if (w is AsyncOperation op) return op.isDone;
            if (co.yieldFrame >= Time.frameCount) return false;
            if (w is WaitForSeconds) return Time.now >= co.resumeAt - 1e-6;
            return true;  // null or any other object: the next frame
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Host.Print("ERROR: " + e);
                    co.done = true;
                    return;
                }
                if (co.done) return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = y;
                co.yieldFrame = Time.frameCount;
                co.yieldedAtEnd = Runtime.endOfFrame;
                if (y is WaitForSeconds ws) co.resumeAt = Time.now + ws.seconds;
                return;
            }
        }
    }
}
