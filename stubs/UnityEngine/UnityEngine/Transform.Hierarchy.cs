// Stand-in for UnityEngine.Transform, hierarchy part: parent and children (placement is in Transform.Spatial.cs).
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        internal Transform _parent;

        // Setting the parent keeps the world placement.
        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value, true); }
        }

        public int childCount { get { return children.Count; } }

        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException in this stub, while
        /// Unity throws its own out-of-bounds exception.
        /// </summary>
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if ((object)p == (object)_parent) return;
            for (Transform t = p; (object)t != null; t = t._parent) if ((object)t == this) return;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            bool was = gameObject.activeInHierarchy;
            if ((object)_parent != null) _parent.children.Remove(this);
            _parent = p;
            if ((object)p != null)
            {
                p.children.Add(this);
                gameObject.SetScene(p.gameObject.sceneHandle);
            }
            if (worldPositionStays)
            {
                rotation = rot;
                Vector3 ps = (object)p != null ? p.lossyScale : new Vector3(1, 1, 1);
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
                position = pos;
            }
            if (was != gameObject.activeInHierarchy) Host.ActiveChanged(gameObject, was);
        }

        static float Div(float a, float b) { return b == 0 ? a : a / b; }
    }
}
