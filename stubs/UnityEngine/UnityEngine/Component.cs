// Stand-in for UnityEngine.Component and UnityEngine.Behaviour: the parts attached to a GameObject.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject.transform; } }

        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }

        // Lookup by class name, e.g. "Halo"; null when absent.
        public Component GetComponent(string type)
        {
            foreach (Component c in _gameObject.components) if (c.GetType().Name == type) return c;
            return null;
        }

        public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
        {
            result.Clear();
            _gameObject.Collect(result, includeInactive);
        }
    }

    public class Behaviour : Component
    {
        internal bool awoken, started;

        /// <summary>
        /// Plain flag here: unlike Unity, changing it calls no OnEnable or OnDisable.
        /// </summary>
        public bool enabled { get; set; } = true;
    }
}
