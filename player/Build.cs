using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Player
{
    // What the Unity editor gives a scene: objects at places, and the inspector's blank values for
    // every reference nobody set (blank placeholders for art, empty arrays, new serializable blocks).
    public static class Build
    {
        public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, int layer = 0)
        {
            GameObject go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = new Vector3(x, y, z);
            go.layer = layer;
            return go;
        }

        public static T Add<T>(GameObject go) where T : Component
        {
            return go.AddComponent<T>();
        }

        public static T Child<T>(string name, Transform parent, float x = 0, float y = 0, float z = 0, int layer = 0) where T : Component
        {
            return Obj(name, parent, x, y, z, layer).AddComponent<T>();
        }

        public static BoxCollider Box(GameObject go, float sx, float sy, float sz, bool trigger)
        {
            BoxCollider box = go.AddComponent<BoxCollider>();
            box.size = new Vector3(sx, sy, sz);
            box.isTrigger = trigger;
            return box;
        }

        // Fills every inspector field left null on the components under root, as the editor's
        // serializer does: blank objects for engine references (script references stay null), empty arrays
        // and lists, new [Serializable] blocks.
        public static void Fill(GameObject root)
        {
            foreach (Component c in root.GetComponentsInChildren<Component>(true)) FillFields(c, c.gameObject, 2);
        }

        static void FillFields(object target, GameObject owner, int depth)
        {
            for (Type t = target.GetType(); t != null && t.Assembly != typeof(Component).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly || f.GetValue(target) != null) continue;
                    // [HideInInspector] references are the code's to set; hidden values are still serialized.
                    if (f.IsDefined(typeof(HideInInspector)) && typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType)) continue;
                    object value = Blank(f.FieldType, f.Name, owner, depth);
                    if (value != null) f.SetValue(target, value);
                }
            }
        }

        // Sets an inspector field, private [SerializeField] ones included.
        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }

        static readonly MethodInfo AddComponentMethod = typeof(GameObject).GetMethod("AddComponent", Type.EmptyTypes);

        // AddComponent by Type, through the engine's generic form.
        public static Component Add(GameObject go, Type type)
        {
            return (Component)AddComponentMethod.MakeGenericMethod(type).Invoke(go, null);
        }

        static object Blank(Type type, string name, GameObject owner, int depth)
        {
            if (type == typeof(string)) return "";
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
            if (type == typeof(GameObject)) return depth > 0 ? Obj(name, owner.transform) : null;
            if (typeof(Component).IsAssignableFrom(type))
            {
                // Scripts are never made up: an unset reference to one stays null, as in Unity.
                if (depth <= 0 || type.IsAbstract || type.Assembly != typeof(Component).Assembly) return null;
                GameObject go = Obj(name, owner.transform);
                Component c = Add(go, type);
                FillFields(c, go, depth - 1);
                return c;
            }
            if (typeof(UnityEngine.Object).IsAssignableFrom(type)) return type.IsAbstract ? null : Activator.CreateInstance(type);
            if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !type.IsGenericType && !typeof(Delegate).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
            {
                object block = Activator.CreateInstance(type);
                FillFields(block, owner, depth);
                return block;
            }
            return null;
        }
    }
}
