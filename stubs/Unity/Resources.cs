// Stand-in for UnityEngine.Resources (Unity engine, not available here): loads Resources/<path>.* beside the
// running program. TextAssets from .txt/.json; GameObjects from JSON view files (.prefab) kept as templates
// outside the scene; missing art and other assets are blank objects with the asked-for name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");
        internal static void Reset() => cache.Clear();

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type type)
        {
            path = path.Replace('\\', '/').Trim('/');
            string key = type.FullName + ":" + path;
            if (cache.TryGetValue(key, out var hit) && hit != null) return hit;
            string file = Path.Combine(Root, path);
            string leaf = path.Substring(path.LastIndexOf('/') + 1);
            Object result = null;
            // Only .txt and .json files become TextAssets here. A TextAsset asked for under
            // another extension Unity accepts, such as .bytes, .xml or .csv, gives null.
            if (type == typeof(TextAsset) || type == typeof(Object) && !File.Exists(file + ".prefab"))
            {
                foreach (var ext in new[] { ".txt", ".json" })
                    if (File.Exists(file + ext)) { result = new TextAsset(File.ReadAllText(file + ext)) { name = leaf }; break; }
                if (result == null && type == typeof(Object)) result = LoadGameObject(file, leaf);
            }
            else if (type == typeof(GameObject) || type == typeof(Object)) result = LoadGameObject(file, leaf);
            else if (typeof(Component).IsAssignableFrom(type)) result = ((GameObject)Load(path, typeof(GameObject))).GetComponent(type);
            else if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract)
            {
                // Any other concrete Object type yields a new empty instance named after the last
                // path part, even with no file behind it. Unity returns null for an asset it
                // cannot find.
                result = (Object)Activator.CreateInstance(type, true);
                result.name = leaf;
            }
            if (result != null) cache[key] = result;
            return result;
        }

        static GameObject LoadGameObject(string file, string leaf)
        {
            if (File.Exists(file + ".prefab"))
            {
                try { return ViewLoader.Load(file + ".prefab", leaf); }
                catch (Exception e) { Debug.LogError($"View {file}.prefab: {e.Message}"); }
            }
            // A missing or unreadable .prefab gives a blank inactive-template object carrying a
            // SpriteRenderer with an empty Sprite. The error is logged first when parsing fails.
            // Unity returns null instead, so null checks on a GameObject load never fire here.
            var go = new GameObject(leaf, false);
            go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = leaf };
            return go;
        }
    }

    // Builds a template hierarchy from a view file: nodes {"name","active","tag","layer","components":{Type:{member:value}},
    // "children":[...]}. Member values resolve after the whole tree exists, so nodes can name each other.
    static class ViewLoader
    {
        sealed class Ctx
        {
            public string file;
            public GameObject root;
            public readonly Dictionary<string, GameObject> byName = new Dictionary<string, GameObject>();
        }

        public static GameObject Load(string file, string leaf)
        {
            var opts = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
            using var doc = JsonDocument.Parse(File.ReadAllText(file), opts);
            var ctx = new Ctx { file = file };
            var nodes = new List<(JsonElement, GameObject)>();
            ctx.root = Build(doc.RootElement, null, leaf, nodes, ctx);
            var members = new List<(object, JsonElement)>();
            foreach (var (el, go) in nodes)
            {
                if (!el.TryGetProperty("components", out var comps)) continue;
                foreach (var cp in comps.EnumerateObject())
                {
                    var type = FindType(cp.Name);
                    if (type == null) { Debug.LogWarning($"View {file}: unknown component {cp.Name}"); continue; }
                    Component c = typeof(Transform).IsAssignableFrom(type) ? go.AddComponent(type)
                        : go.GetComponent(type) is Component have && have.GetType() == type ? have : go.AddComponent(type);
                    if (cp.Value.ValueKind == JsonValueKind.Object) members.Add((c, cp.Value));
                }
            }
            foreach (var (target, fields) in members)
                foreach (var p in fields.EnumerateObject()) SetMember(target, p.Name, p.Value, ctx);
            return ctx.root;
        }

        static GameObject Build(JsonElement el, GameObject parent, string defaultName, List<(JsonElement, GameObject)> nodes, Ctx ctx)
        {
            string name = el.TryGetProperty("name", out var n) ? n.GetString() : defaultName;
            var go = new GameObject(name, false);
            if (el.TryGetProperty("active", out var a)) go.selfActive = a.GetBoolean();
            if (el.TryGetProperty("tag", out var t)) go.tag = t.GetString();
            if (el.TryGetProperty("layer", out var l)) go.layer = l.ValueKind == JsonValueKind.Number ? l.GetInt32() : LayerMask.NameToLayer(l.GetString());
            if (parent != null) go.transform.SetParentRaw(parent.transform);
            if (!ctx.byName.ContainsKey(name)) ctx.byName[name] = go;
            nodes.Add((el, go));
            if (el.TryGetProperty("children", out var ch))
                foreach (var c in ch.EnumerateArray()) Build(c, go, "GameObject", nodes, ctx);
            return go;
        }

        // ---- type look-up by simple name over every loaded assembly (game types first) ----
        static Dictionary<string, Type> types;
        static int assemblyCount;
        static Type FindType(string name)
        {
            var asms = AppDomain.CurrentDomain.GetAssemblies();
            if (types == null || (!types.ContainsKey(name) && asms.Length != assemblyCount))
            {
                assemblyCount = asms.Length;
                types = new Dictionary<string, Type>();
                var rank = new Dictionary<string, int>();
                foreach (var asm in asms)
                {
                    Type[] all;
                    try { all = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types; }
                    foreach (var t in all)
                    {
                        if (t == null || t.IsAbstract || !typeof(Component).IsAssignableFrom(t)) continue;
                        int r = t.Namespace == "RenroRex" ? 0 : t.Namespace == null ? 1 : t.Namespace.StartsWith("UnityEngine") ? 2 : 3;
                        if (!rank.TryGetValue(t.Name, out var old) || r < old) { rank[t.Name] = r; types[t.Name] = t; }
                    }
                }
            }
            return types.TryGetValue(name, out var found) ? found : null;
        }

        // ---- members ----
        static void SetMember(object target, string member, JsonElement v, Ctx ctx)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                var f = t.GetField(member, all);
                if (f != null) { f.SetValue(target, Convert(v, f.FieldType, ctx)); return; }
                var p = t.GetProperty(member, all);
                if (p != null && p.CanWrite) { p.SetValue(target, Convert(v, p.PropertyType, ctx)); return; }
            }
            Debug.LogWarning($"View {ctx.file}: {target.GetType().Name} has no member {member}");
        }

        static float F(JsonElement o, string p, float d) => o.TryGetProperty(p, out var v) ? v.GetSingle() : d;

        static object Convert(JsonElement v, Type t, Ctx ctx)
        {
            if (v.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString(), true) : Enum.ToObject(t, v.GetInt64());
            if (t == typeof(bool)) return v.ValueKind == JsonValueKind.Number ? v.GetDouble() != 0 : v.GetBoolean();
            if (t.IsPrimitive || t == typeof(decimal))
                return System.Convert.ChangeType(v.ValueKind == JsonValueKind.String ? double.Parse(v.GetString(), System.Globalization.CultureInfo.InvariantCulture) : v.GetDouble(), t);
            if (t == typeof(Vector3)) return new Vector3(F(v, "x", 0), F(v, "y", 0), F(v, "z", 0));
            if (t == typeof(Vector2)) return new Vector2(F(v, "x", 0), F(v, "y", 0));
            if (t == typeof(Vector2Int)) return new Vector2Int((int)F(v, "x", 0), (int)F(v, "y", 0));
            if (t == typeof(Color)) return new Color(F(v, "r", 0), F(v, "g", 0), F(v, "b", 0), F(v, "a", 1));
            if (t == typeof(Quaternion))
                return v.TryGetProperty("w", out _) ? new Quaternion(F(v, "x", 0), F(v, "y", 0), F(v, "z", 0), F(v, "w", 1))
                    : Quaternion.Euler(F(v, "x", 0), F(v, "y", 0), F(v, "z", 0));
            if (t.IsArray && v.ValueKind == JsonValueKind.Array)
            {
                var items = new List<JsonElement>(v.EnumerateArray());
                var arr = Array.CreateInstance(t.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++) arr.SetValue(Convert(items[i], t.GetElementType(), ctx), i);
                return arr;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && v.ValueKind == JsonValueKind.Array)
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (var item in v.EnumerateArray()) list.Add(Convert(item, t.GetGenericArguments()[0], ctx));
                return list;
            }
            if (typeof(Object).IsAssignableFrom(t) && v.ValueKind == JsonValueKind.String)
            {
                string s = v.GetString();
                if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
                {
                    var node = ctx.byName.TryGetValue(s, out var g) ? g : ctx.root.transform.Find(s)?.gameObject;
                    if (node == null) { Debug.LogWarning($"View {ctx.file}: no node named {s}"); return null; }
                    if (t == typeof(GameObject)) return node;
                    var c = node.GetComponent(t);
                    if (c == null) Debug.LogWarning($"View {ctx.file}: node {s} has no {t.Name}");
                    return c;
                }
                return Resources.Load(s, t);
            }
            if (v.ValueKind == JsonValueKind.Object && !typeof(Object).IsAssignableFrom(t))
            {
                var o = Activator.CreateInstance(t, true);
                foreach (var p in v.EnumerateObject()) SetMember(o, p.Name, p.Value, ctx);
                return o;
            }
            Debug.LogWarning($"View {ctx.file}: cannot read {v.GetRawText()} as {t.Name}");
            return t.IsValueType ? Activator.CreateInstance(t) : null;
        }
    }
}
