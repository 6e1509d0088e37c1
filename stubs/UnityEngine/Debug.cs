// Stands in for Unity's Debug: every message is one output line through EngineHost.Log; drawing calls do nothing.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => EngineHost.Log(message?.ToString() ?? "Null");
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogFormat(Object context, string format, params object[] args) => LogFormat(format, args);
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
    }
}
