// Stand-in for Unity's Time, Input, KeyCode, Touch, GUI, Screen and Rect: fixed 1/30 s frames, input set by the host.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// fixedDeltaTime starts at 1/30 s here, not Unity's default 0.02 s.
    /// </summary>
    public static class Time
    {
        internal static double now, unscaledNow, levelLoad;
        internal static float scale = 1f;
        internal static int frames;

        public static float time { get { return (float)now; } }
        public static float deltaTime { get { return (float)(EngineHost.FrameTime * scale); } }
        public static float fixedDeltaTime { get; set; } = 1f / 30f;
        public static float unscaledDeltaTime { get { return (float)EngineHost.FrameTime; } }
        public static float realtimeSinceStartup { get { return (float)unscaledNow; } }
        public static float timeSinceLevelLoad { get { return (float)(now - levelLoad); } }
        public static float timeScale { get { return scale; } set { scale = value; } }
        public static int frameCount { get { return frames; } }
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
    }

    public static class Input
    {
        static readonly Dictionary<KeyCode, int> keys = new Dictionary<KeyCode, int>();
        internal static Touch[] current = new Touch[0];

        internal static void Press(KeyCode k) { keys[k] = 0; }
        internal static void Clear() { keys.Clear(); current = new Touch[0]; }
        internal static void Advance()
        {
            foreach (KeyCode k in new List<KeyCode>(keys.Keys))
                if (keys[k] >= 2) keys.Remove(k); else keys[k]++;
        }

        static bool State(KeyCode k, int s) { int v; return keys.TryGetValue(k, out v) && v == s; }
        public static bool GetKeyDown(KeyCode key) { return State(key, 1); }
        public static bool GetKeyUp(KeyCode key) { return State(key, 2); }

        public static int touchCount { get { return current.Length; } }
        public static Touch[] touches { get { return (Touch[])current.Clone(); } }
    }

    public static class GUI
    {
        public static bool Button(Rect position, string text) { return EngineHost.GuiButton(text); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080, unlike Unity's real screen size.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public struct Rect
    {
        /// <summary>
        /// Ignores its arguments, unlike Unity's Rect, which keeps them.
        /// </summary>
        public Rect(float x, float y, float width, float height) { }
    }

    public enum KeyCode
    {
        Escape = 27, U = 117
    }
}
