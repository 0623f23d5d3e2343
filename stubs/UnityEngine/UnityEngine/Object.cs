// Stand-in for UnityEngine.Object: names, identity, destroyed-is-null, Destroy, Instantiate, DontDestroyOnLoad.
namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal int id = ++nextId;
        internal bool destroyed;
        internal string _name = "";

        // A component shares its GameObject's name.
        public string name
        {
            get { return this is Component c && (object)c.gameObject != null ? c.gameObject._name : _name; }
            set { if (this is Component c && (object)c.gameObject != null) c.gameObject._name = value; else _name = value; }
        }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return ReferenceEquals(this, other); }

        public override int GetHashCode() { return id; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        // Deferred to the end of the frame; a host call (a click) is part of the next frame.
        public static void Destroy(Object obj) { Host.Destroy(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.gameObject;
            if (g == null) return;
            while ((object)g.transform.parent != null) g = g.transform.parent.gameObject;
            if (g.sceneHandle != 0) g.SetScene(-1);
        }

        // A copy of a GameObject (a prefab or a scene object), the only kind the scripts instantiate.
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)(Object)Cloner.Clone((GameObject)(Object)original);
        }
    }
}
