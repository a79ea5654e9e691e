// Stand-in for the Unity engine: Debug prints to the console; exceptions the engine caught are kept for the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        internal static readonly List<Exception> exceptions = new List<Exception>();

        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }

        internal static void LogException(Exception exception)
        {
            exceptions.Add(exception);
            Console.WriteLine("Exception: " + exception);
        }
    }
}
