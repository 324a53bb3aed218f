// Stand-in for Unity's Debug: log lines go to standard output; safe to call from socket threads.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        private static readonly object Gate = new object();

        public static Action<string> Output = Console.WriteLine;

        public static void Log(object message)
        {
            Write(message);
        }

        /// <summary>
        /// Unity keeps each entry's log type apart; here it is a text prefix instead.
        /// </summary>
        public static void LogWarning(object message)
        {
            Write("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Write("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Write("Exception: " + exception);
        }

        private static void Write(object message)
        {
            lock (Gate)
            {
                Output(message == null ? "Null" : message.ToString());
            }
        }
    }
}
