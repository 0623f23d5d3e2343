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

    // Moves its transform with no collision; its box is radius wide and height tall.
    public class CharacterController : Collider
    {
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public Vector3 center { get; set; }

        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 p = transform.position;
            transform.position = new Vector3(p.x + motion.x, p.y + motion.y, p.z + motion.z);
            return CollisionFlags.None;
        }

        internal override bool Bounds(out Vector3 centre, out Vector3 half)
        {
            Vector3 s = AbsScale();
            float r = radius * Math.Max(s.x, s.z);
            centre = WorldCentre(center, transform.lossyScale);
            half = new Vector3(r, Math.Max(height * s.y / 2, r), r);
            return true;
        }
    }
}
