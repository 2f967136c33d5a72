// Stand-in for UnityEngine's GameObject (Unity engine, not available here): components, active state,
// tag, layer, and the scene-wide look-ups Find / FindGameObjectWithTag.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type t) { m_Type0 = t; }
        public RequireComponent(Type t0, Type t1) { m_Type0 = t0; m_Type1 = t1; }
        public RequireComponent(Type t0, Type t1, Type t2) { m_Type0 = t0; m_Type1 = t1; m_Type2 = t2; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal Transform tr;
        internal bool selfActive = true;
        internal bool inScene;      // false for templates loaded by Resources
        internal bool activeNow;    // the activeInHierarchy last announced to the components
        internal bool keepOnLoad;   // DontDestroyOnLoad (on root objects)

        /// <summary>
        /// Any string is accepted here. In Unity, setting a tag that is not defined in the tag
        /// manager throws.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is stored here. Unity accepts only layers 0 to 31 and logs an error for other
        /// values.
        /// </summary>
        public int layer { get; set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool scene)
        {
            this.name = name;
            Attach(new Transform());
            if (scene) Engine.EnterScene(this);
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        public bool activeSelf => selfActive;
        public bool activeInHierarchy => inScene && !destroyed && selfActive && (tr.parentTr == null || tr.parentTr.go.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            selfActive = value;
            if (inScene) Engine.RefreshActive(this);
        }
        public bool CompareTag(string t) => tag == t;

        // Puts a component on the object without lifecycle calls (the Transform goes first).
        internal void Attach(Component c)
        {
            c.go = this;
            if (c is Transform t)
            {
                if (tr == null) comps.Insert(0, t);
                else comps[comps.IndexOf(tr)] = t;
                tr = t;
            }
            else comps.Add(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return tr;
            if (type == typeof(RectTransform))
            {
                if (tr is RectTransform r) return r;
                var rt = new RectTransform();
                rt.TakeOver(tr);
                Attach(rt);
                return rt;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var requiredType in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (requiredType != null && GetComponent(requiredType) == null) AddComponent(requiredType);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (inScene) Engine.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in comps) if (c is T t && !c.destroyed) return t;
            return default;
        }
        public Component GetComponent(Type type)
        {
            foreach (var c in comps) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in comps) if (c is T t && !c.destroyed) list.Add(t);
            return list.ToArray();
        }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }
        // Depth first, this object first; inactive objects only when asked.
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject g, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !g.activeInHierarchy) return;
            foreach (var c in g.comps) if (c is T t && !c.destroyed) list.Add(t);
            foreach (var child in g.tr.children) Collect(child.go, includeInactive, list);
        }

        // An active object by name, or by a path "A/B" (a leading '/' means from a root object).
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            var path = name.TrimStart('/').Split('/');
            foreach (var go in Engine.objects)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                var t = go.tr;
                int i = path.Length - 1;
                while (i >= 0 && t != null && t.name == path[i]) { t = t.parentTr; i--; }
                if (i < 0 && (name[0] != '/' || t == null)) return go;
            }
            return null;
        }
        /// <summary>
        /// Here a tag that is not defined simply matches nothing and gives null. Unity throws for a
        /// tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in Engine.objects) if (!go.destroyed && go.activeInHierarchy && go.tag == tag) return go;
            return null;
        }
    }
}
