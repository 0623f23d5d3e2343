// Stand-in for Unity's Instantiate: copies a GameObject tree with its components and serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // The clone gets the original's world placement, no parent, and its Awake once it is complete.
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(original, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
            clone.name = original.name + "(Clone)";
            if (clone.sceneHandle != 0) Host.AwakeTree(clone);
            return clone;
        }

        static GameObject CloneTree(GameObject src, GameObject parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name) { layer = src.layer, tag = src.tag };
            g._activeSelf = src.activeSelf;
            if (src.transform.GetType() != typeof(Transform)) g.AddComponent(src.transform.GetType());
            map[src] = g;
            map[src.transform] = g.transform;
            if (parent != null)
            {
                g.transform._parent = parent.transform;
                parent.transform.children.Add(g.transform);
                g.sceneHandle = parent.sceneHandle;
            }
            Transform t = g.transform, st = src.transform;
            t.localPosition = parent != null ? st.localPosition : st.position;
            t.localRotation = parent != null ? st.localRotation : st.rotation;
            t.localScale = st.localScale;
            foreach (Component c in src.components.ToArray())
                if (!(c is Transform)) map[c] = g.Attach(c.GetType());
            foreach (Transform child in src.transform.children.ToArray()) CloneTree(child.gameObject, g, map);
            return g;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
            foreach (FieldInfo f in Fields(from.GetType())) f.SetValue(to, Copy(f.GetValue(from), map, 0));
        }

        // Engine types keep all their plain state; game types their public and [SerializeField] fields.
        static List<FieldInfo> Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out List<FieldInfo> list)) return list;
            list = new List<FieldInfo>();
            for (Type t = type; t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(Declared)) if (Kept(f, engine, 0)) list.Add(f);
            }
            fieldCache[type] = list;
            return list;
        }

        static bool Kept(FieldInfo f, bool all, int depth)
        {
            return !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
                && (all || f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType, depth);
        }

        static bool Serializable(Type t, int depth)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType(), depth);
            // Nested lists and arrays also pass here, while Unity skips fields that hold
            // collections of collections.
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0], depth);
            // Any struct is kept and copied whole here; Unity serializes only engine structs and
            // custom ones marked Serializable.
            if (t.IsValueType) return true;
            // Nesting stops at depth 7 here; Unity's serializer allows 10 levels.
            return depth < 7 && t.IsClass && !t.IsAbstract && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false)
                && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);
        }

        // References into the copied tree point at the clones; other objects are shared.
        static object Copy(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            if (value is Object o) return map.TryGetValue(o, out Object c) ? c : o;
            Type t = value.GetType();
            if (value is Array a)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Copy(a.GetValue(i), map, depth), i);
                return copy;
            }
            if (value is IList l)
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (object item in l) copy.Add(Copy(item, map, depth));
                return copy;
            }
            // A null or too-deep class field stays null here; Unity fills a null serializable
            // class field with a new instance.
            if (depth >= 7) return null;
            object result = Activator.CreateInstance(t, true);
            for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                foreach (FieldInfo f in bt.GetFields(Declared))
                    if (Kept(f, false, depth + 1)) f.SetValue(result, Copy(f.GetValue(value), map, depth + 1));
            return result;
        }
    }
}
