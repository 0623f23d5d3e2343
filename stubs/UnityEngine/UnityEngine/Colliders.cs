// Stand-in for UnityEngine.Collider, BoxCollider and CharacterController: axis-aligned boxes.
using System;

namespace UnityEngine
{
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        // World centre and half extents of the box; false when the collider has no shape.
        internal virtual bool Bounds(out Vector3 centre, out Vector3 half)
        {
            centre = half = default(Vector3);
            return false;
        }

        internal Vector3 WorldCentre(Vector3 local, Vector3 scale)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + local.x * scale.x, p.y + local.y * scale.y, p.z + local.z * scale.z);
        }

        internal Vector3 AbsScale()
        {
            Vector3 s = transform.lossyScale;
            return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = new Vector3(1, 1, 1);

        internal override bool Bounds(out Vector3 centre, out Vector3 half)
        {
            Vector3 s = AbsScale(), z = size;
            centre = WorldCentre(center, transform.lossyScale);
            half = new Vector3(Math.Abs(z.x) * s.x / 2, Math.Abs(z.y) * s.y / 2, Math.Abs(z.z) * s.z / 2);
            return true;
        }
    }

    // Moves its transform, stopped by the still solid (non-trigger) boxes it runs into (ground, trunks,
    // floors), one axis after the other, so it slides along them. Boxes it already overlaps do not stop
    // it, nor do moving bodies (controllers, navigation agents): as agents walk through it, it walks
    // through them. Its box is radius wide and height tall, always upright, around the centre placed
    // by the transform (turned and scaled with it, as Unity places the capsule).
    public class CharacterController : Collider
    {
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public Vector3 center { get; set; }

        public CollisionFlags Move(Vector3 motion)
        {
            CollisionFlags flags = CollisionFlags.None;
            if ((motion.x == 0 && motion.y == 0 && motion.z == 0) || !Bounds(out Vector3 c0, out Vector3 h))
                return flags;
            float[] c = { c0.x, c0.y, c0.z }, m = { motion.x, motion.y, motion.z }, half = { h.x, h.y, h.z }, d = { m[0], m[1], m[2] };
            const float eps = 1e-4f;
            var solids = Physics.Boxes();
            for (int i = 0; i < 3; i++)
            {
                if (m[i] == 0) continue;
                float to = c[i] + m[i];
                foreach (var box in solids)
                {
                    if (box.Key.isTrigger || box.Key is CharacterController || box.Key.GetComponent<AI.NavMeshAgent>() != null) continue;
                    float[] bc = { box.Value[0].x, box.Value[0].y, box.Value[0].z }, bh = { box.Value[1].x, box.Value[1].y, box.Value[1].z };
                    bool across = true;
                    for (int j = 0; j < 3; j++)
                        if (j != i && Math.Abs(c[j] - bc[j]) >= half[j] + bh[j] - eps) across = false;
                    if (!across) continue;
                    if (m[i] > 0 && c[i] + half[i] <= bc[i] - bh[i] + eps && to + half[i] > bc[i] - bh[i])
                    {
                        to = bc[i] - bh[i] - half[i];
                        d[i] = to - c[i];
                        flags |= i == 1 ? CollisionFlags.Above : CollisionFlags.Sides;
                    }
                    else if (m[i] < 0 && c[i] - half[i] >= bc[i] + bh[i] - eps && to - half[i] < bc[i] + bh[i])
                    {
                        to = bc[i] + bh[i] + half[i];
                        d[i] = to - c[i];
                        flags |= i == 1 ? CollisionFlags.Below : CollisionFlags.Sides;
                    }
                }
                c[i] = to;
            }
            Vector3 p = transform.position;
            transform.position = new Vector3(p.x + d[0], p.y + d[1], p.z + d[2]);
            return flags;
        }

        internal override bool Bounds(out Vector3 centre, out Vector3 half)
        {
            Vector3 s = AbsScale();
            float r = radius * Math.Max(s.x, s.z);
            centre = transform.TransformPoint(center);
            half = new Vector3(r, Math.Max(height * s.y / 2, r), r);
            return true;
        }
    }
}
