// Stand-in for UnityEngine's physics queries (Unity engine, not available here): ray casts and overlap tests
// against enabled BoxColliders / SphereColliders on active objects, with layer masks. No simulation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Collider derives from Behaviour here, whereas Unity's Collider derives directly from
    /// Component. A collider takes part only while it is enabled, not destroyed, attached to an
    /// object that is active in the hierarchy, and on a layer included in the mask.
    /// </summary>
    public class Collider : Behaviour
    {
        internal bool Usable(int mask) => isEnabled && !destroyed && go != null && go.activeInHierarchy && (mask & (1 << go.layer)) != 0;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        internal void World(out Vector3 c, out Quaternion rot, out Vector3 half)
        {
            var t = transform;
            c = t.TransformPoint(center);
            rot = t.rotation;
            var s = Vector3.Scale(size * 0.5f, t.lossyScale);
            half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        internal void World(out Vector3 c, out float r)
        {
            var t = transform;
            c = t.TransformPoint(center);
            var s = t.lossyScale;
            r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
    }

    // Layers: Unity's built-in ones and the game's (E1_UnitSpawnSystem: 9 units, 10 walls, 11 holes, 12 props).
    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "",
            "Unit", "Wall", "Hole", "Prop" };
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        public static int NameToLayer(string name) => string.IsNullOrEmpty(name) ? -1 : Array.IndexOf(names, name);
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public const int AllLayers = ~0;

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
            => Raycast(origin, direction, out _, maxDistance, layerMask);
        public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
            => Raycast(ray.origin, ray.direction, out _, maxDistance, layerMask);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
            => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        // The nearest hit; a collider the ray starts inside is not hit (as in Unity).
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            bool found = false;
            foreach (var h in Casts(origin, direction, maxDistance, layerMask))
                if (!found || h.distance < hitInfo.distance) { hitInfo = h; found = true; }
            return found;
        }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var list = Casts(origin, direction, maxDistance, layerMask);
            // Hits are sorted nearest first here. Unity documents the order of RaycastAll results
            // as undefined, so code that relies on this order works here but not in Unity.
            list.Sort((a, b) => a.distance.CompareTo(b.distance));
            return list.ToArray();
        }
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
            => RaycastAll(ray.origin, ray.direction, maxDistance, layerMask);

        static List<RaycastHit> Casts(Vector3 origin, Vector3 direction, float maxDistance, int mask)
        {
            var hits = new List<RaycastHit>();
            var d = direction.normalized;
            if (d.sqrMagnitude < 0.5f) return hits;
            foreach (var col in Engine.colliders)
            {
                if (!col.Usable(mask)) continue;
                float t; Vector3 n;
                // Only BoxCollider and SphereCollider are tested. Any other collider is never hit
                // here, and the overlap queries below skip it as well, whereas Unity also handles
                // its other collider shapes.
                if (col is BoxCollider box)
                {
                    box.World(out var c, out var rot, out var half);
                    var inv = Quaternion.Inverse(rot);
                    Vector3 o = inv * (origin - c), ld = inv * d;
                    if (!RayBox(o, ld, half, out t, out var ln)) continue;
                    n = rot * ln;
                }
                else if (col is SphereCollider sph)
                {
                    sph.World(out var c, out var r);
                    var m = origin - c;
                    float b = Vector3.Dot(m, d), cc = m.sqrMagnitude - r * r;
                    if (cc <= 0 || b > 0) continue;
                    float disc = b * b - cc;
                    if (disc < 0) continue;
                    t = -b - (float)Math.Sqrt(disc);
                    n = (origin + d * t - c).normalized;
                }
                else continue;
                if (t > maxDistance) continue;
                hits.Add(new RaycastHit { collider = col, distance = t, point = origin + d * t, normal = n });
            }
            return hits;
        }

        // Slab test in the box's own frame; false when the origin is inside.
        static bool RayBox(Vector3 o, Vector3 d, Vector3 half, out float tHit, out Vector3 normal)
        {
            tHit = 0; normal = Vector3.zero;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { half.x, half.y, half.z };
            if (Math.Abs(o.x) <= half.x && Math.Abs(o.y) <= half.y && Math.Abs(o.z) <= half.z) return false;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            int axis = 0; float sign = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9f)
                {
                    if (Math.Abs(os[i]) > hs[i]) return false;
                    continue;
                }
                float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
                float s = -1;
                if (t1 > t2) { var tmp = t1; t1 = t2; t2 = tmp; s = 1; }
                if (t1 > tmin) { tmin = t1; axis = i; sign = s; }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            if (tmin < 0) return false;
            tHit = tmin;
            normal = axis == 0 ? new Vector3(sign, 0, 0) : axis == 1 ? new Vector3(0, sign, 0) : new Vector3(0, 0, sign);
            return true;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            var list = new List<Collider>();
            foreach (var col in Engine.colliders)
            {
                if (!col.Usable(layerMask)) continue;
                if (col is BoxCollider box)
                {
                    box.World(out var c, out var rot, out var half);
                    if (BoxSphere(c, rot, half, position, radius)) list.Add(col);
                }
                else if (col is SphereCollider sph)
                {
                    sph.World(out var c, out var r);
                    if ((c - position).sqrMagnitude <= (r + radius) * (r + radius)) list.Add(col);
                }
            }
            return list.ToArray();
        }

        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents) => OverlapBox(center, halfExtents, Quaternion.identity, AllLayers);
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask = AllLayers)
        {
            var list = new List<Collider>();
            foreach (var col in Engine.colliders)
            {
                if (!col.Usable(layerMask)) continue;
                if (col is BoxCollider box)
                {
                    box.World(out var c, out var rot, out var half);
                    if (BoxBox(center, orientation, halfExtents, c, rot, half)) list.Add(col);
                }
                else if (col is SphereCollider sph)
                {
                    sph.World(out var c, out var r);
                    if (BoxSphere(center, orientation, halfExtents, c, r)) list.Add(col);
                }
            }
            return list.ToArray();
        }

        static bool BoxSphere(Vector3 c, Quaternion rot, Vector3 half, Vector3 p, float r)
        {
            var l = Quaternion.Inverse(rot) * (p - c);
            var q = new Vector3(Mathf.Clamp(l.x, -half.x, half.x), Mathf.Clamp(l.y, -half.y, half.y), Mathf.Clamp(l.z, -half.z, half.z));
            return (l - q).sqrMagnitude <= r * r;
        }

        // Separating-axis test of two oriented boxes.
        static bool BoxBox(Vector3 ca, Quaternion ra, Vector3 ha, Vector3 cb, Quaternion rb, Vector3 hb)
        {
            Vector3[] a = { ra * Vector3.right, ra * Vector3.up, ra * Vector3.forward };
            Vector3[] b = { rb * Vector3.right, rb * Vector3.up, rb * Vector3.forward };
            float[] ea = { ha.x, ha.y, ha.z }, eb = { hb.x, hb.y, hb.z };
            var axes = new List<Vector3>(a);
            axes.AddRange(b);
            foreach (var u in a) foreach (var v in b) axes.Add(Vector3.Cross(u, v));
            var t = cb - ca;
            foreach (var L in axes)
            {
                if (L.sqrMagnitude < 1e-8f) continue;
                float pa = 0, pb = 0;
                for (int i = 0; i < 3; i++) { pa += Math.Abs(Vector3.Dot(a[i], L)) * ea[i]; pb += Math.Abs(Vector3.Dot(b[i], L)) * eb[i]; }
                if (Math.Abs(Vector3.Dot(t, L)) > pa + pb) return false;
            }
            return true;
        }
    }
}
