// Stand-in for UnityEngine's Component, Behaviour, MonoBehaviour and coroutines (Unity engine, not available here).
// Lifecycle messages (Awake, OnEnable, Start, Update, ...) are found by reflection and sent by Engine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }
        public bool CompareTag(string t) => go.tag == t;
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(System.Type t) => go.GetComponent(t);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set { if (isEnabled == value) return; isEnabled = value; if (this is MonoBehaviour mb) Engine.EnabledChanged(mb); }
        }
        public bool isActiveAndEnabled => isEnabled && go != null && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;   // live: OnEnable sent and OnDisable not since
        internal List<Coroutine> routines;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (go == null || !go.activeInHierarchy || destroyed)
            {
                // Unity reports an inactive object here as an error and returns null; this stub
                // only logs a warning.
                Debug.LogWarning($"Coroutine couldn't be started because the game object '{name}' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            (routines ??= new List<Coroutine>()).Add(c);
            if (!c.Step()) routines.Remove(c);
            return c;
        }
        public void StopCoroutine(Coroutine c) { if (c == null || routines == null) return; c.done = true; routines.Remove(c); }
        public void StopCoroutine(IEnumerator e)
        {
            if (routines == null) return;
            foreach (var c in routines.ToArray()) if (c.Root == e) StopCoroutine(c);
        }
        public void StopAllCoroutines()
        {
            if (routines == null) return;
            foreach (var c in routines) c.done = true;
            routines.Clear();
        }
        internal void StepCoroutines()
        {
            if (routines == null || routines.Count == 0) return;
            foreach (var c in routines.ToArray())
                if (!c.done && !c.Step()) routines.Remove(c);
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // A running coroutine: a stack of iterators (a yielded IEnumerator runs nested) and what it waits for.
    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly IEnumerator Root;
        internal bool done;
        double resumeAt;
        int resumeFrame;
        Coroutine waitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator root) { this.owner = owner; Root = root; stack.Push(root); }

        // Runs the coroutine until its next yield when what it waits for is over; false once it has ended.
        internal bool Step()
        {
            while (true)
            {
                if (done) return false;
                if (waitFor != null && !waitFor.done) return true;
                if (Engine.frameCount < resumeFrame || Engine.time < resumeAt - 1e-6) return true;
                waitFor = null;
                var e = stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (System.Exception ex) { Debug.LogException(ex); done = true; return false; }
                if (done) return false;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { done = true; return false; }
                    continue;
                }
                var y = e.Current;
                resumeFrame = Engine.frameCount + 1;
                if (y is WaitForSeconds w) resumeAt = Engine.time + w.seconds;
                else if (y is Coroutine c) waitFor = c;
                else if (y is IEnumerator inner) { stack.Push(inner); resumeFrame = 0; continue; }
                return true;
            }
        }
    }
}
