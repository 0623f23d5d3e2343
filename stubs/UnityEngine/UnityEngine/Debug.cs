// Stand-in for UnityEngine.Debug: log lines go to standard output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        internal static void LogError(object message) { Console.WriteLine(message); }

        // Exceptions thrown by scripts are printed and the engine goes on, as in Unity.
        internal static void LogException(Exception e) { Console.WriteLine(e); }
    }
}
