// Stand-in for Unity.Entities, the old hybrid ECS (Unity package, not available here): every ComponentSystem
// subclass runs each frame in class-name order; entities are the active objects carrying GameObjectEntity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Unity.Entities
{
    // Marks an object as an entity whose components the systems see.
    public class GameObjectEntity : MonoBehaviour { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class InjectAttribute : Attribute { }

    public struct ComponentGroupArray<T> : IEnumerable<T> where T : struct
    {
        readonly T[] items;
        internal ComponentGroupArray(T[] items) { this.items = items; }
        public int Length => items.Length;
        public T this[int index] => items[index];
        public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)items).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }

    public struct GameObjectArray
    {
        readonly GameObject[] items;
        internal GameObjectArray(GameObject[] items) { this.items = items; }
        public int Length => items.Length;
        public GameObject this[int index] => items[index];
    }

    public struct ComponentArray<T> where T : Component
    {
        readonly T[] items;
        internal ComponentArray(T[] items) { this.items = items; }
        public int Length => items.Length;
        public T this[int index] => items[index];
    }

    public abstract class ComponentSystem
    {
        static readonly Dictionary<Type, FieldInfo[]> groupFields = new Dictionary<Type, FieldInfo[]>();
        protected abstract void OnUpdate();

        // For each entity with every component named by T's fields, a T holding them (fields typed
        // GameObject get the object, Transform its transform, other components the component).
        protected ComponentGroupArray<T> GetEntities<T>() where T : struct
        {
            if (!groupFields.TryGetValue(typeof(T), out var fields))
                groupFields[typeof(T)] = fields = typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(f => f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType)).ToArray();
            var result = new List<T>();
            foreach (var go in Matching(fields.Select(f => f.FieldType)))
            {
                object box = new T();
                foreach (var f in fields) f.SetValue(box, f.FieldType == typeof(GameObject) ? go : (object)go.GetComponent(f.FieldType));
                result.Add((T)box);
            }
            return new ComponentGroupArray<T>(result.ToArray());
        }

        // Active entities carrying all the given component types, in the order they became entities.
        static List<GameObject> Matching(IEnumerable<Type> needed)
        {
            var types = needed.Where(t => t != typeof(GameObject)).ToArray();
            var list = new List<GameObject>();
            foreach (var go in Engine.entities)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                var marker = go.GetComponent<GameObjectEntity>();
                if (marker == null || !marker.enabled) continue;
                if (types.All(t => go.GetComponent(t) != null)) list.Add(go);
            }
            return list;
        }

        // Fills the [Inject] fields: structs of GameObjectArray, ComponentArray<T> and int Length.
        void Inject()
        {
            foreach (var f in GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!f.IsDefined(typeof(InjectAttribute), false)) continue;
                var sub = f.FieldType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                var needed = sub.Where(s => s.FieldType.IsGenericType && s.FieldType.GetGenericTypeDefinition() == typeof(ComponentArray<>))
                    .Select(s => s.FieldType.GetGenericArguments()[0]);
                var gos = Matching(needed);
                object box = Activator.CreateInstance(f.FieldType);
                foreach (var s in sub)
                {
                    if (s.FieldType == typeof(int) && s.Name == "Length") s.SetValue(box, gos.Count);
                    else if (s.FieldType == typeof(GameObjectArray)) s.SetValue(box, new GameObjectArray(gos.ToArray()));
                    else if (s.FieldType.IsGenericType && s.FieldType.GetGenericTypeDefinition() == typeof(ComponentArray<>))
                    {
                        var ct = s.FieldType.GetGenericArguments()[0];
                        var arr = Array.CreateInstance(ct, gos.Count);
                        for (int i = 0; i < gos.Count; i++) arr.SetValue(gos[i].GetComponent(ct), i);
                        s.SetValue(box, Activator.CreateInstance(s.FieldType, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { arr }, null));
                    }
                }
                f.SetValue(this, box);
            }
        }

        // ---- the systems ----
        static readonly List<ComponentSystem> systems = new List<ComponentSystem>();
        static readonly HashSet<Assembly> scanned = new HashSet<Assembly>();

        // Creates each system of newly loaded assemblies once, then runs them all in class-name order.
        internal static void UpdateAll()
        {
            bool added = false;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (!scanned.Add(asm) || asm.IsDynamic) continue;
                var n = asm.GetName().Name;
                if (n.StartsWith("System") || n.StartsWith("Microsoft")) continue;
                Type[] all;
                try { all = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types; }
                foreach (var t in all)
                    if (t != null && !t.IsAbstract && typeof(ComponentSystem).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
                    { systems.Add((ComponentSystem)Activator.CreateInstance(t)); added = true; }
            }
            // Systems run in ordinal class-name order. Unity.Entities orders them by their update
            // groups and UpdateBefore/UpdateAfter attributes instead.
            if (added) systems.Sort((a, b) => string.CompareOrdinal(a.GetType().Name, b.GetType().Name));
            foreach (var s in systems)
            {
                // OnUpdate runs every frame even when no entity matches. Unity.Entities skips a
                // system whose component groups are all empty unless it is marked
                // AlwaysUpdateSystem.
                try { s.Inject(); s.OnUpdate(); }
                catch (Exception e) { UnityEngine.Debug.LogException(e); }
            }
        }
        internal static void Reset() { systems.Clear(); scanned.Clear(); }
    }
}
