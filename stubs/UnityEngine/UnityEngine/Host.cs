// Stand-in engine loop: the host-facing entry (scenes, frames, input, reset) and the message dispatch.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal const float FrameTime = 1f / 30f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int frame;
        internal static Scene activeScene;
        static readonly Dictionary<string, KeyValuePair<int, Action>> scenes = new Dictionary<string, KeyValuePair<int, Action>>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), KeyValuePair<MethodInfo, int>> methods = new Dictionary<(Type, string), KeyValuePair<MethodInfo, int>>();
        static string pendingLoad;
        static int nextHandle = 1, hold;
        static double fixedAccum;

        public static bool quitRequested { get; internal set; }

        // Registers a scene: build() creates its objects with new GameObject/AddComponent and sets their fields.
        public static void RegisterScene(string name, int buildIndex, Action build)
        {
            scenes[name] = new KeyValuePair<int, Action>(buildIndex, build);
        }

        // Loads the scene at once (the first scene).
        public static void Start(string sceneName)
        {
            if (!scenes.ContainsKey(sceneName)) throw new ArgumentException("Scene '" + sceneName + "' is not registered");
            Load(sceneName);
            FlushDestroys();
        }

        // Runs `seconds` of frames of 1/30 s; stops early once Application.Quit ran.
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-3);
            for (int i = 0; i < frames && !quitRequested; i++) Frame();
        }

        public static void SetAxis(string axisName, float value) { Input.axes[axisName] = value; }

        // Down for the next frame only; Space is also the button "Jump".
        public static void PressKey(KeyCode key) { Input.pending.Add(key); }

        // The app going to the background (true) or coming back (false): OnApplicationPause to the scripts.
        public static void Pause(bool paused) { Broadcast("OnApplicationPause", paused); }

        // Destroys every object (OnDestroy sent) and forgets scenes, handlers, loads, coroutines, input and time.
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && (object)g.transform.parent == null) DestroyNow(g);
            pendingDestroy.Clear();
            pendingLoad = null;
            objects.Clear();
            coroutines.Clear();
            scenes.Clear();
            SceneManager.Clear();
            activeScene = default(Scene);
            hold = frame = 0;
            fixedAccum = 0;
            quitRequested = false;
            Input.Clear();
            Time.Clear();
            Physics.Clear();
            PlayerPrefs.Reload();
        }

        // Every component of type T on every live, active object of the loaded scenes, in creation order.
        public static IEnumerable<T> FindAll<T>()
        {
            foreach (GameObject g in objects.ToArray())
            {
                if (g.destroyed || g.sceneHandle == 0 || !g.activeInHierarchy) continue;
                for (int i = 0; i < g.components.Count; i++) if (g.components[i] is T t) yield return t;
            }
        }

        static void Frame()
        {
            frame++;
            Input.NextFrame();
            Time.frameDelta = FrameTime * Time.timeScale;
            Time.now += FrameTime * (double)Time.timeScale;
            foreach (Behaviour b in Live())
                if (!b.started && b.awoken && Alive(b)) { b.started = true; Send(b, "Start"); }
            fixedAccum += FrameTime * (double)Time.timeScale;
            while (fixedAccum >= Time.fixedDeltaTime - 1e-6)
            {
                fixedAccum -= Time.fixedDeltaTime;
                Time.inFixed = true;
                foreach (Behaviour b in Live()) if (b.started && Alive(b)) Send(b, "FixedUpdate");
                Physics.TriggerStep();
                Time.inFixed = false;
            }
            foreach (Behaviour b in Live()) if (b.started && Alive(b)) Send(b, "Update");
            int count = coroutines.Count;
            for (int i = 0; i < count; i++)
            {
                Coroutine c = coroutines[i];
                if (c.done || c.lastFrame == frame || c.resumeAt > Time.now + 1e-6) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.Finish();
                else c.Step();
            }
            coroutines.RemoveAll(c => c.done);
            FlushDestroys();
            if (pendingLoad != null)
            {
                Load(pendingLoad);
                FlushDestroys();
            }
            Input.EndFrame();
        }

        static List<Behaviour> Live() { return new List<Behaviour>(FindAll<Behaviour>()); }

        static bool Alive(Behaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.sceneHandle != 0 && b.gameObject.activeInHierarchy;
        }

        // At the end of the frame, as in Unity; a host call (a click) is part of the next frame.
        internal static void RequestLoad(string name)
        {
            if (!scenes.ContainsKey(name)) Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered");
            else pendingLoad = name;
        }

        // Old scene out (except DontDestroyOnLoad), new one built with Awake held back, then Awake, then sceneLoaded.
        static void Load(string name)
        {
            pendingLoad = null;
            FlushDestroys();
            KeyValuePair<int, Action> s = scenes[name];
            int old = activeScene.handle;
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && old != 0 && g.sceneHandle == old && (object)g.transform.parent == null) DestroyNow(g);
            objects.RemoveAll(g => g.destroyed);
            activeScene = new Scene(name, s.Key, nextHandle++);
            int first = objects.Count;
            hold++;
            try { s.Value(); }
            finally { hold--; }
            foreach (GameObject g in objects.GetRange(first, objects.Count - first))
                if (!g.destroyed && g.sceneHandle != 0 && g.activeInHierarchy) AwakeObject(g);
            SceneManager.Raise(activeScene);
        }

        internal static void Destroy(Object obj)
        {
            if ((object)obj != null && !obj.destroyed && !pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
        }

        static void FlushDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] list = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in list) DestroyNow(o);
            }
            objects.RemoveAll(g => g.destroyed);
        }

        // OnDestroy goes to every behaviour that had its Awake; the whole subtree then compares equal to null.
        static void DestroyNow(Object obj)
        {
            if (obj.destroyed || obj is Transform) return;
            if (obj is Component c)
            {
                (c as MonoBehaviour)?.StopAllCoroutines();
                if (c is Behaviour b && b.awoken) Send(b, "OnDestroy");
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            if (!(obj is GameObject g))
            {
                obj.destroyed = true;
                return;
            }
            var tree = new List<GameObject>();
            Subtree(g, tree);
            foreach (GameObject x in tree) StopCoroutines(x);
            foreach (GameObject x in tree)
                foreach (Component comp in x.components.ToArray())
                    if (comp is Behaviour b && b.awoken && !b.destroyed) Send(b, "OnDestroy");
            foreach (GameObject x in tree)
            {
                x.destroyed = true;
                foreach (Component comp in x.components) comp.destroyed = true;
            }
            Transform p = g.transform._parent;
            if ((object)p != null) p.children.Remove(g.transform);
        }

        static void Subtree(GameObject g, List<GameObject> list)
        {
            list.Add(g);
            foreach (Transform child in g.transform.children) Subtree(child.gameObject, list);
        }

        static void StopCoroutines(GameObject g)
        {
            foreach (Component c in g.components) (c as MonoBehaviour)?.StopAllCoroutines();
        }

        // Deactivation stops the subtree's coroutines; activation runs the Awake not yet run.
        internal static void ActiveChanged(GameObject g, bool was)
        {
            if (g.activeInHierarchy == was) return;
            if (was)
            {
                var tree = new List<GameObject>();
                Subtree(g, tree);
                foreach (GameObject x in tree) StopCoroutines(x);
            }
            else if (hold == 0 && g.sceneHandle != 0) AwakeTree(g);
        }

        // Once, on an active object of a loaded scene; held back while a scene is built.
        internal static void Awake(Behaviour b)
        {
            if (hold == 0 && !b.destroyed && b.gameObject.sceneHandle != 0 && b.gameObject.activeInHierarchy && !b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
        }

        internal static void AwakeTree(GameObject g)
        {
            if (g.destroyed || !g.activeInHierarchy) return;
            AwakeObject(g);
            foreach (Transform child in g.transform.children.ToArray()) AwakeTree(child.gameObject);
        }

        static void AwakeObject(GameObject g)
        {
            foreach (Component c in g.components.ToArray()) if (c is Behaviour b) Awake(b);
        }

        // Sends a message to every enabled behaviour on an active object (OnApplicationQuit, OnApplicationPause).
        internal static void Broadcast(string message, params object[] args)
        {
            foreach (Behaviour b in Live()) if (Alive(b)) Send(b, message, args);
        }

        // Calls the message method by name (private or public, here or in a base class), if the script has one.
        internal static void Send(Behaviour b, string message, params object[] args)
        {
            Type type = b.GetType();
            var key = (type, message);
            if (!methods.TryGetValue(key, out KeyValuePair<MethodInfo, int> m))
            {
                m = default(KeyValuePair<MethodInfo, int>);
                for (Type t = type; t != typeof(Behaviour) && m.Key == null; t = t.BaseType)
                    foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        int n = mi.GetParameters().Length;
                        if (mi.Name == message && n <= args.Length && (m.Key == null || n > m.Value)) m = new KeyValuePair<MethodInfo, int>(mi, n);
                    }
                methods[key] = m;
            }
            if (m.Key == null) return;
            try { m.Key.Invoke(b, m.Value == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
        }
    }
}
