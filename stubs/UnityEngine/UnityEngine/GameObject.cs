// Stand-in for UnityEngine.GameObject: components, activation, layer/tag, lookup by name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool _activeSelf = true;
        // 0: a prefab outside any scene; -1: kept by DontDestroyOnLoad; else the handle of a loaded scene.
        internal int sceneHandle;
        Transform _transform;

        public GameObject(string name)
        {
            _name = name;
            sceneHandle = Host.activeScene.handle;
            _transform = (Transform)Attach(typeof(Transform));
            Host.objects.Add(this);
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy
        {
            get { return _activeSelf && ((object)_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == _activeSelf) return;
            bool was = activeInHierarchy;
            _activeSelf = value;
            Host.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        // Awake runs at once when the object is active in a scene (held back while a scene is built).
        internal Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return _transform;
            if (typeof(Transform).IsAssignableFrom(type)) return ReplaceTransform(type);
            Component c = Attach(type);
            if (c is Behaviour b) Host.Awake(b);
            return c;
        }

        internal Component Attach(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c._gameObject = this;
            components.Add(c);
            return c;
        }

        // A RectTransform takes the place of the plain Transform, keeping parent, children and placement.
        Transform ReplaceTransform(Type type)
        {
            Transform old = _transform;
            var t = (Transform)Activator.CreateInstance(type, true);
            t._gameObject = this;
            t._parent = old._parent;
            if ((object)t._parent != null) t._parent.children[t._parent.children.IndexOf(old)] = t;
            foreach (Transform child in old.children) { child._parent = t; t.children.Add(child); }
            components[0] = t;
            _transform = t;
            old.destroyed = true;
            t.localPosition = old.localPosition;
            t.localRotation = old.localRotation;
            t.localScale = old.localScale;
            return t;
        }

        internal void SetScene(int handle)
        {
            sceneHandle = handle;
            foreach (Transform child in _transform.children) child.gameObject.SetScene(handle);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t) return t;
            return default(T);
        }

        // As Unity documents it: the object itself is always searched, active or not; then only its
        // children that are active in the hierarchy, depth-first.
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            if (found != null || !activeInHierarchy) return found;
            foreach (Transform child in _transform.children)
            {
                if (!child.gameObject.activeSelf) continue;
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }

        // Self first, then the children depth-first in hierarchy order.
        internal void Collect<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (Component c in components) if (c is T t) list.Add(t);
            foreach (Transform child in _transform.children) child.gameObject.Collect(list, includeInactive);
        }

        // The first active object of that name in the loaded scenes.
        public static GameObject Find(string name)
        {
            foreach (GameObject g in Host.objects)
                if (!g.destroyed && g.sceneHandle != 0 && g._name == name && g.activeInHierarchy) return g;
            return null;
        }
    }
}
