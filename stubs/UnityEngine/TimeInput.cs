// Stand-in for Unity's Time, Input, KeyCode, Touch, GUI, Screen and Rect: fixed 1/30 s frames, input set by the host.
using System.Collections.Generic;

namespace UnityEngine
{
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
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public struct Rect
    {
        public Rect(float x, float y, float width, float height) { }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2
    }
}
