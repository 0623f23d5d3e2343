// Stand-in for UnityEngine.Physics and RaycastHit: rays and boxes against axis-aligned colliders, and triggers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit
    {
        internal Collider collider;
        internal Vector3 _point, _normal;
        internal float _distance;

        public Vector3 point { get { return _point; } }
        public Vector3 normal { get { return _normal; } }
        public float distance { get { return _distance; } }
        /// <summary>
        /// This is always the collider's own Transform here; Unity gives the Transform of the
        /// attached Rigidbody when there is one.
        /// </summary>
        public Transform transform { get { return (object)collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        static List<(Collider, Collider)> touching = new List<(Collider, Collider)>();

        // Enabled colliders of active objects, with their boxes.
        internal static List<KeyValuePair<Collider, Vector3[]>> Boxes()
        {
            var list = new List<KeyValuePair<Collider, Vector3[]>>();
            foreach (Collider c in Host.FindAll<Collider>())
                if (c.enabled && c.Bounds(out Vector3 centre, out Vector3 half)) list.Add(new KeyValuePair<Collider, Vector3[]>(c, new[] { centre, half }));
            return list;
        }

        static float Axis(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

        // Every collider the ray enters within maxDistance (the direction need not be normalized).
        // A collider the ray starts inside is not hit.
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity)
        {
            var hits = new List<RaycastHit>();
            float len = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z);
            if (len == 0) return hits.ToArray();
            var d = new Vector3(direction.x / len, direction.y / len, direction.z / len);
            // Every layer and every trigger collider is hit here. Unity's default mask skips the
            // Ignore Raycast layer, and Physics.queriesHitTriggers can leave triggers out.
            foreach (KeyValuePair<Collider, Vector3[]> box in Boxes())
            {
                float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
                int axis = 0;
                float sign = 0;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float o = Axis(origin, i), di = Axis(d, i), lo = Axis(box.Value[0], i) - Axis(box.Value[1], i), hi = Axis(box.Value[0], i) + Axis(box.Value[1], i);
                    if (Math.Abs(di) < 1e-9f)
                    {
                        miss = o < lo || o > hi;
                        continue;
                    }
                    float t1 = (lo - o) / di, t2 = (hi - o) / di;
                    if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                    if (t1 > tMin) { tMin = t1; axis = i; sign = di > 0 ? -1 : 1; }
                    tMax = Math.Min(tMax, t2);
                }
                if (miss || tMax < tMin || tMin < 0 || tMin > maxDistance) continue;
                hits.Add(new RaycastHit
                {
                    collider = box.Key,
                    _distance = tMin,
                    _point = new Vector3(origin.x + d.x * tMin, origin.y + d.y * tMin, origin.z + d.z * tMin),
                    _normal = new Vector3(axis == 0 ? sign : 0, axis == 1 ? sign : 0, axis == 2 ? sign : 0)
                });
            }
            return hits.ToArray();
        }

        // Colliders whose boxes overlap the axis-aligned box.
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents)
        {
            var found = new List<Collider>();
            Vector3[] probe = { center, halfExtents };
            // Unity's overloads also take an orientation and a layer mask; here the probe box is
            // always axis-aligned.
            foreach (KeyValuePair<Collider, Vector3[]> box in Boxes()) if (Overlap(probe, box.Value)) found.Add(box.Key);
            return found.ToArray();
        }

        static bool Overlap(Vector3[] a, Vector3[] b)
        {
            for (int i = 0; i < 3; i++)
                if (Math.Abs(Axis(a[0], i) - Axis(b[0], i)) >= Math.Abs(Axis(a[1], i)) + Axis(b[1], i)) return false;
            return true;
        }

        // Each fixed step: pairs of a trigger and another collider, one of them on an object with a
        // CharacterController, get OnTriggerExit (first), OnTriggerEnter or OnTriggerStay on both objects.
        internal static void TriggerStep()
        {
            List<KeyValuePair<Collider, Vector3[]>> boxes = Boxes();
            var movers = new HashSet<GameObject>();
            // Only an enabled CharacterController makes a pair report here; in Unity a Rigidbody
            // on either object also does.
            foreach (CharacterController cc in Host.FindAll<CharacterController>()) if (cc.enabled) movers.Add(cc.gameObject);
            var now = new List<(Collider, Collider)>();
            var seen = new HashSet<(Collider, Collider)>();
            foreach (KeyValuePair<Collider, Vector3[]> m in boxes)
            {
                if (!movers.Contains(m.Key.gameObject)) continue;
                foreach (KeyValuePair<Collider, Vector3[]> o in boxes)
                {
                    if (o.Key.gameObject == m.Key.gameObject || !(m.Key.isTrigger || o.Key.isTrigger) || !Overlap(m.Value, o.Value)) continue;
                    var pair = m.Key.id < o.Key.id ? (m.Key, o.Key) : (o.Key, m.Key);
                    if (seen.Add(pair)) now.Add(pair);
                }
            }
            List<(Collider, Collider)> before = touching;
            touching = now;
            var was = new HashSet<(Collider, Collider)>(before);
            // As in Unity, a pair whose collider was disabled, deactivated or destroyed gets no exit.
            foreach ((Collider, Collider) p in before) if (!seen.Contains(p) && Live(p.Item1) && Live(p.Item2)) Tell(p, "OnTriggerExit");
            foreach ((Collider, Collider) p in now) Tell(p, was.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
        }

        static bool Live(Collider c)
        {
            return c.enabled && !c.destroyed && !c.gameObject.destroyed && c.gameObject.activeInHierarchy;
        }

        static void Tell((Collider, Collider) pair, string message)
        {
            Tell(pair.Item1, pair.Item2, message);
            Tell(pair.Item2, pair.Item1, message);
        }

        static void Tell(Collider self, Collider other, string message)
        {
            GameObject g = self.gameObject;
            if (g.destroyed || !g.activeInHierarchy) return;
            foreach (Component c in g.components.ToArray())
                if (c is Behaviour b && b.enabled && !b.destroyed && g.activeInHierarchy) Host.Send(b, message, other);
        }

        internal static void Clear() { touching.Clear(); }
    }
}
