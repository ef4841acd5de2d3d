// Stand-in for Unity's UnityEngine.Debug (the engine is not rebuilt here): each call writes one line to standard error.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(Text(message));
        }

        public static void LogFormat(string format, params object[] args)
        {
            Console.Error.WriteLine(string.Format(format, args));
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine("Warning: " + Text(message));
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + Text(message));
        }

        // For the engine core: an exception thrown by game code (type, message and stack).
        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine("Exception: " + exception);
        }

        private static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }
    }
}
