// Stand-in for the Unity player loop (Unity engine, not available here): the scene registry, the lifecycle
// messages and the one frame step the Player and the tests drive the game with.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Time advances by exactly this step on every Frame, however much real time passes. In
        /// Unity, Time.deltaTime follows real elapsed time and varies from frame to frame.
        /// </summary>
        public const float DeltaTime = 0.02f;
        internal static int frameCount;
        internal static double time;
        internal static readonly List<GameObject> objects = new List<GameObject>();      // scene objects, creation order
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider> colliders = new List<Collider>();
        internal static readonly List<GameObject> entities = new List<GameObject>();     // objects carrying GameObjectEntity
        static readonly List<(Object obj, double at)> pendingDestroy = new List<(Object, double)>();

        // ---- public entry points ----

        // One frame: pending scene load, Starts, FixedUpdates, Updates, coroutines, ECS systems, tweens,
        // LateUpdates, then the destroys that are due.
        public static void Frame()
        {
            frameCount++;
            time = frameCount * (double)DeltaTime;
            SceneManager.CarryOutPending();
            var snap = behaviours.ToArray();
            foreach (var mb in snap)
                if (mb.live && !mb.started && !mb.destroyed) { mb.started = true; Call(mb, Hooks.Of(mb).Start); }
            // FixedUpdate runs exactly once per frame here. Unity runs it zero or more times per
            // frame so that it keeps pace with the fixed timestep.
            foreach (var mb in snap) if (mb.live && mb.started && !mb.destroyed) Call(mb, Hooks.Of(mb).FixedUpdate);
            foreach (var mb in snap) if (mb.live && mb.started && !mb.destroyed) Call(mb, Hooks.Of(mb).Update);
            foreach (var mb in behaviours.ToArray()) if (!mb.destroyed && mb.routines != null && mb.go.activeInHierarchy) mb.StepCoroutines();
            Unity.Entities.ComponentSystem.UpdateAll();
            DG.Tweening.DOTween.Step(DeltaTime);
            foreach (var mb in snap) if (mb.live && mb.started && !mb.destroyed) Call(mb, Hooks.Of(mb).LateUpdate);
            var due = pendingDestroy.Where(p => p.at <= time + 1e-6).ToList();
            pendingDestroy.RemoveAll(p => p.at <= time + 1e-6);
            foreach (var p in due) DestroyNow(p.obj);
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            colliders.RemoveAll(c => c.destroyed);
            entities.RemoveAll(g => g.destroyed);
        }

        // Forgets every object, pending scene load, ECS system, tween, PlayerPrefs cache and the clock, so a
        // test can start over (no game code runs: objects are only marked destroyed).
        public static void Reset()
        {
            foreach (var go in objects) { go.destroyed = true; foreach (var c in go.comps) c.destroyed = true; }
            objects.Clear(); behaviours.Clear(); colliders.Clear(); entities.Clear(); pendingDestroy.Clear();
            frameCount = 0; time = 0;
            SceneManager.Reset();
            Resources.Reset();
            Unity.Entities.ComponentSystem.Reset();
            DG.Tweening.DOTween.Reset();
            PlayerPrefs.Reset();
            Application.Reset();
            Input.mousePosition = Vector3.zero;
        }

        // Live root objects in creation order.
        public static IEnumerable<GameObject> Roots() => objects.Where(g => !g.destroyed && g.tr.parentTr == null).ToList();

        // ---- registry and lifecycle ----

        // Puts a new hierarchy into the scene, then sends Awake/OnEnable where it is active.
        internal static void EnterScene(GameObject root)
        {
            Register(root);
            RefreshActive(root);
        }
        static void Register(GameObject go)
        {
            go.inScene = true;
            objects.Add(go);
            foreach (var c in go.comps) Track(c);
            foreach (var ch in go.tr.children) Register(ch.go);
        }
        static void Track(Component c)
        {
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            if (c is Collider col) colliders.Add(col);
            if (c is Unity.Entities.GameObjectEntity && !entities.Contains(c.go)) entities.Add(c.go);
        }
        internal static void ComponentAdded(Component c)
        {
            Track(c);
            if (c is MonoBehaviour mb && c.go.activeInHierarchy) Wake(mb);
        }
        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Call(mb, Hooks.Of(mb).Awake); }
            if (mb.isEnabled && !mb.live && !mb.destroyed && mb.go.activeInHierarchy) { mb.live = true; Call(mb, Hooks.Of(mb).OnEnable); }
        }
        static void Sleep(MonoBehaviour mb)
        {
            if (!mb.live) return;
            mb.live = false;
            mb.StopAllCoroutines();
            Call(mb, Hooks.Of(mb).OnDisable);
        }
        // Announces a change of activeInHierarchy to the object's components and its children.
        internal static void RefreshActive(GameObject go)
        {
            bool now = go.activeInHierarchy;
            if (now == go.activeNow) return;
            go.activeNow = now;
            foreach (var c in go.comps.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                if (now) { if (go.activeInHierarchy) Wake(mb); }
                else Sleep(mb);
            }
            foreach (var ch in go.tr.children.ToArray()) RefreshActive(ch.go);
        }
        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.go == null || !mb.go.inScene || mb.destroyed) return;
            if (mb.isEnabled) { if (mb.awoken && mb.go.activeInHierarchy && !mb.live) { mb.live = true; Call(mb, Hooks.Of(mb).OnEnable); } }
            else Sleep(mb);
        }

        internal static void DestroyLater(Object obj, float delay)
        {
            if (ReferenceEquals(obj, null)) return;
            pendingDestroy.Add((obj, time + Math.Max(0, delay)));
        }
        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                Disable(go);
                Kill(go);
                go.tr.SetParentRaw(null);
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not allowed.");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb) { Sleep(mb); if (mb.awoken) Call(mb, Hooks.Of(mb).OnDestroy); }
                c.destroyed = true;
                c.go?.comps.Remove(c);
                if (c is Unity.Entities.GameObjectEntity) entities.Remove(c.go);
            }
            else obj.destroyed = true;
        }
        static void Disable(GameObject go)
        {
            foreach (var c in go.comps.ToArray()) if (c is MonoBehaviour mb) Sleep(mb);
            go.activeNow = false;
            foreach (var ch in go.tr.children.ToArray()) Disable(ch.go);
        }
        static void Kill(GameObject go)
        {
            foreach (var c in go.comps.ToArray()) if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, Hooks.Of(mb).OnDestroy);
            foreach (var c in go.comps) c.destroyed = true;
            go.destroyed = true;
            foreach (var ch in go.tr.children.ToArray()) Kill(ch.go);
        }

        // Scene change: every object not kept by DontDestroyOnLoad goes.
        internal static void DestroySceneObjects()
        {
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.tr.parentTr == null && !go.keepOnLoad) DestroyNow(go);
        }

        // Calls a message; an exception is logged like Unity does and the frame goes on.
        internal static void Call(MonoBehaviour mb, MethodInfo m)
        {
            if (m == null) return;
            try
            {
                var r = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null);
                // Any message that returns an IEnumerator is started as a coroutine here, Awake
                // and Update included. Unity allows this for Start but not for Awake or Update.
                if (r is System.Collections.IEnumerator e) mb.StartCoroutine(e);
            }
            catch (Exception ex) { Debug.LogException(ex); }
        }

        sealed class Hooks
        {
            public MethodInfo Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy;
            static readonly Dictionary<Type, Hooks> cache = new Dictionary<Type, Hooks>();
            public static Hooks Of(MonoBehaviour mb)
            {
                var t = mb.GetType();
                if (cache.TryGetValue(t, out var h)) return h;
                return cache[t] = new Hooks
                {
                    Awake = Find(t, "Awake"), OnEnable = Find(t, "OnEnable"), Start = Find(t, "Start"),
                    FixedUpdate = Find(t, "FixedUpdate"), Update = Find(t, "Update"), LateUpdate = Find(t, "LateUpdate"),
                    OnDisable = Find(t, "OnDisable"), OnDestroy = Find(t, "OnDestroy"),
                };
            }
            static MethodInfo Find(Type t, string name)
            {
                for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    var m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                    if (m != null) return m;
                }
                return null;
            }
        }
    }
}
