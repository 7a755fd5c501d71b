// Stand-in for the engine's UnityEngine.Debug: logs go to Debug.Logged; errors go to the console when nobody listens.
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Debug
    {
        /// <summary>Every log line as it is written (the host prints errors; tests may read them).</summary>
        public static event Action<LogType, string> Logged;

        /// <summary>Plain log lines are written to the console too when this is set (GAME_LOG=1).</summary>
        public static bool Verbose = Environment.GetEnvironmentVariable("GAME_LOG") == "1";

        public static void Log(object message) => Write(LogType.Log, message);
        public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
        public static void LogWarning(object message) => Write(LogType.Warning, message);
        public static void LogError(object message) => Write(LogType.Error, message);
        public static void LogException(Exception exception) => Write(LogType.Exception, exception);

        private static void Write(LogType type, object message)
        {
            string text = message?.ToString() ?? "Null";
            Logged?.Invoke(type, text);
            if ((type == LogType.Error || type == LogType.Exception) && Logged == null)
            {
                Console.Error.WriteLine($"[{type}] {text}");
            }
            else if (Verbose)
            {
                Console.WriteLine($"[{type}] {text}");
            }
        }
    }
}
