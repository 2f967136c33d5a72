// Stand-in for UnityEngine.Object (Unity engine, not available here): names, Unity's null rule for destroyed
// objects, Destroy, DontDestroyOnLoad, Instantiate (deep copy of a hierarchy) and FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objName = "";

        public virtual string name { get => objName; set => objName = value ?? ""; }
        public override string ToString() => $"{name} ({GetType().FullName})";

        // Unity's rule: a destroyed object equals null.
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object ob ? this == ob : (o == null && destroyed);
        public override int GetHashCode() => base.GetHashCode();

        // Takes effect at the end of the frame (after t seconds when given).
        public static void Destroy(Object obj, float t = 0) => Engine.DestroyLater(obj, t);
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            // A child object marks its root to be kept, whereas Unity keeps only root objects and
            // just logs a warning when it is given a child.
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type)
        {
            foreach (var go in Engine.objects)
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (var c in go.comps) if (type.IsInstanceOfType(c)) return c;
            if (type == typeof(GameObject)) foreach (var go in Engine.objects) if (!go.destroyed && go.activeInHierarchy) return go;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (var go in Engine.objects)
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (var c in go.comps) if (c is T t) list.Add(t);
            return list.ToArray();
        }

        // ---- Instantiate ----
        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false, null);
        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object => (T)Clone(original, parent, instantiateInWorldSpace, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, true, (position, rotation));
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Clone(original, parent, true, (position, rotation));
        public static Object Instantiate(Object original) => Clone(original, null, false, null);

        static Object Clone(Object original, Transform parent, bool worldStays, (Vector3, Quaternion)? place)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (!(original is GameObject) && !(original is Component))
            {
                var copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var srcGo = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var dst = CopyTree(srcGo, map);
            dst.name = srcGo.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)pair.Value, map);
            Transform st = srcGo.transform, dt = dst.transform;
            if (parent == null || worldStays)
            {
                dt.localPosition = st.position; dt.localRotation = st.rotation;
            }
            if (parent != null) dt.SetParent(parent, worldStays);
            if (place.HasValue) { dt.position = place.Value.Item1; dt.rotation = place.Value.Item2; }
            Engine.EnterScene(dst);
            return map[original];
        }

        // Copies objects and components (Transform state included); fields are copied once all exist.
        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var dst = new GameObject(src.name, false) { tag = src.tag, layer = src.layer };
            dst.selfActive = src.selfActive;
            map[src] = dst;
            var st = src.transform;
            if (st is RectTransform srt)
            {
                var rt = dst.AddComponent<RectTransform>();
                // Of a RectTransform's own state only sizeDelta is copied, since the Transform
                // entries are skipped by CopyFields, whereas Unity's Instantiate also copies
                // anchors, pivot and the other RectTransform values.
                rt.sizeDelta = srt.sizeDelta;
            }
            var dtr = dst.transform;
            dtr.localPosition = st.localPosition; dtr.localRotation = st.localRotation; dtr.localScale = st.localScale;
            map[st] = dtr;
            foreach (var c in src.comps)
            {
                if (c is Transform) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) ((Behaviour)nc).isEnabled = b.isEnabled;
                dst.Attach(nc);
                map[c] = nc;
            }
            foreach (var child in st.children)
            {
                var cc = CopyTree(child.gameObject, map);
                cc.transform.SetParentRaw(dtr);
            }
            return dst;
        }

        static readonly Assembly EngineAssembly = typeof(Object).Assembly;
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly object Keep = new object();

        // The fields Instantiate copies, like Unity's serialization: for game classes public or [SerializeField]
        // instance fields (not readonly, not [NonSerialized]); for the stand-in classes of this library, all.
        static FieldInfo[] CopiedFields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var fs)) return fs;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (t.Assembly != EngineAssembly && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true)))) continue;
                    list.Add(f);
                }
            return fieldCache[type] = list.ToArray();
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
        {
            foreach (var f in CopiedFields(src.GetType()))
            {
                var v = CopyValue(f.GetValue(src), map, depth);
                if (v != Keep) f.SetValue(dst, v);
            }
        }

        // References into the copied hierarchy point at the copies; lists, arrays and [Serializable] game
        // classes are copied; other objects (events, dictionaries, delegates, lists of them) keep the copy's own value.
        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            // A null field stays null in the copy, whereas Unity's serializer, which Instantiate
            // goes through, turns a null field of a [Serializable] class or list type into a new
            // empty instance.
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is decimal) return v;
            if (depth > 10) return Keep;
            if (t.IsArray)
            {
                var a = (Array)v;
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) { var e = CopyValue(a.GetValue(i), map, depth + 1); if (e == Keep) return Keep; na.SetValue(e, i); }
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)v;
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var e in l) { var ce = CopyValue(e, map, depth + 1); if (ce == Keep) return Keep; nl.Add(ce); }
                return nl;
            }
            if (t.IsValueType && t.Assembly == EngineAssembly) return v;
            if (t.Assembly != EngineAssembly && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && !t.IsGenericType
                && t.Assembly != typeof(object).Assembly)
            {
                var n = t.IsValueType ? Activator.CreateInstance(t) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                if (!t.IsValueType) { var ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null); if (ctor != null) n = ctor.Invoke(null); }
                CopyFields(v, n, map, depth + 1);
                return n;
            }
            return Keep;
        }
    }
}
