// Stand-in for the Unity engine's Debug and LogType (no engine runs here): writes to the console and raises
// Debug.logMessageReceived (condition, stackTrace, type), which Application.logMessageReceived forwards to.
using System;
using System.IO;

namespace UnityEngine
{
    public enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        internal static event Application.LogCallback logMessageReceived;

        public static void Log(object message) { Write(LogType.Log, message, ""); }
        public static void LogWarning(object message) { Write(LogType.Warning, message, ""); }
        public static void LogError(object message) { Write(LogType.Error, message, ""); }
        public static void LogException(Exception exception) { LogException(exception, null); }
        public static void LogException(Exception exception, Object context)
        {
            PlayerLoop.ExceptionCount++;
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");
        }

        private static void Write(LogType type, object message, string stackTrace)
        {
            string text = message == null ? "Null" : message.ToString();
            TextWriter w = type == LogType.Log ? Console.Out : Console.Error;
            w.WriteLine(type == LogType.Log ? text : "[" + type + "] " + text + (stackTrace.Length > 0 ? "\n" + stackTrace : ""));
            try { logMessageReceived?.Invoke(text, stackTrace, type); }
            catch (Exception) { }
        }
    }
}
