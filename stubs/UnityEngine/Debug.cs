// Stand-in for UnityEngine.Debug / Assertions: logs to the console and raises Debug.Logged.
using System;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public interface ILogger { void Log(LogType logType, object message); bool logEnabled { get; set; } }
    sealed class ConsoleLogger : ILogger
    {
        public bool logEnabled { get; set; } = true;
        public void Log(LogType logType, object message) => Debug.Write(logType, message, null);
    }

    public static class Debug
    {
        public static event Action<string, LogType> Logged;
        public static ILogger unityLogger { get; } = new ConsoleLogger();
        /// <summary>
        /// Settable here and true unless changed; in Unity isDebugBuild is read-only and fixed by
        /// the kind of build.
        /// </summary>
        public static bool isDebugBuild { get; set; } = true;
        public static bool Quiet { get; set; }

        internal static void Write(LogType type, object message, Object context)
        {
            if (!unityLogger.logEnabled) return;
            var text = message?.ToString() ?? "Null";
            if (!Quiet)
                Console.WriteLine(type switch { LogType.Log => "", LogType.Warning => "[W] ", _ => "[E] " } + text);
            Logged?.Invoke(text, type);
            Application.RaiseLog(text, type);
        }
        public static void Log(object message) => Write(LogType.Log, message, null);
        public static void Log(object message, Object context) => Write(LogType.Log, message, context);
        public static void LogWarning(object message) => Write(LogType.Warning, message, null);
        public static void LogWarning(object message, Object context) => Write(LogType.Warning, message, context);
        public static void LogError(object message) => Write(LogType.Error, message, null);
        public static void LogError(object message, Object context) => Write(LogType.Error, message, context);
        public static void LogException(Exception exception) => Write(LogType.Exception, exception, null);
        public static void LogException(Exception exception, Object context) => Write(LogType.Exception, exception, context);
        public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args), null);
        public static void LogFormat(Object context, string format, params object[] args) => Write(LogType.Log, string.Format(format, args), context);
        public static void LogWarningFormat(string format, params object[] args) => Write(LogType.Warning, string.Format(format, args), null);
        public static void LogWarningFormat(Object context, string format, params object[] args) => Write(LogType.Warning, string.Format(format, args), context);
        public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, string.Format(format, args), null);
        public static void LogErrorFormat(Object context, string format, params object[] args) => Write(LogType.Error, string.Format(format, args), context);
        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed", null); }
        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message, null); }
        public static void Assert(bool condition, object message, Object context) { if (!condition) Write(LogType.Assert, message, context); }
        public static void AssertFormat(bool condition, string format, params object[] args) { if (!condition) Write(LogType.Assert, string.Format(format, args), null); }
        /// <summary>
        /// Empty body: no line is drawn anywhere, while Unity draws it in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
        /// <summary>
        /// As with DrawLine, nothing is drawn here.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
        /// <summary>
        /// Does nothing here; in Unity this pauses the Editor.
        /// </summary>
        public static void Break() { }
    }
}

namespace UnityEngine.Assertions
{
    public static class Assert
    {
        public static void IsTrue(bool condition, string message = null) { if (!condition) Debug.Write(LogType.Assert, "Assertion failed. " + message, null); }
        public static void IsFalse(bool condition, string message = null) => IsTrue(!condition, message);
        public static void IsNotNull(object value, string message = null) => IsTrue(value is Object o ? o : value != null, message);
        public static void IsNull(object value, string message = null) => IsTrue(value is Object o ? !o : value == null, message);
        public static void AreEqual<T>(T expected, T actual, string message = null) => IsTrue(Equals(expected, actual), message ?? $"Expected {expected}, got {actual}");
    }
}
