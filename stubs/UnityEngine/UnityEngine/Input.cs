// Stand-in for UnityEngine.Input and KeyCode: axes and key presses given by the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static float GetAxis(string axisName)
        {
            float v;
            // An axis never set gives 0 here; Unity throws ArgumentException for an axis not set
            // up.
            return axes.TryGetValue(axisName, out v) ? v : 0f;
        }

        /// <summary>
        /// Any other button name gives false here; Unity throws for an undefined button.
        /// </summary>
        public static bool GetButtonDown(string buttonName) { return buttonName == "Jump" && down.Contains(KeyCode.Space); }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        internal static void NextFrame()
        {
            down.UnionWith(pending);
            pending.Clear();
        }

        internal static void EndFrame() { down.Clear(); }

        internal static void Clear()
        {
            axes.Clear();
            pending.Clear();
            down.Clear();
        }
    }
}
