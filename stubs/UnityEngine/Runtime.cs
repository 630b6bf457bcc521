// Stand-in for Unity's runtime services: Time, Debug, Input, Application, Screen. Input holds what
// the host set for the current frame; Debug.Log, Application.OpenURL and Application.Quit are
// reported as output lines.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get { return Engine.Step; } }
        /// <summary>
        /// This is always 0.02 and read-only here; Unity's fixedDeltaTime is 0.02 by default but
        /// can be set.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Report("log: " + message);
        }
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private static readonly List<Touch> _touches = new List<Touch>();
        private static bool _escape;

        internal static void Set(Touch? touch, bool escape)
        {
            _touches.Clear();
            if (touch.HasValue)
            {
                _touches.Add(touch.Value);
            }
            _escape = escape;
        }

        internal static void Clear() { Set(null, false); }

        public static int touchCount { get { return _touches.Count; } }
        public static Touch GetTouch(int index) { return _touches[index]; }
        public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && _escape; }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Engine.Report("open url: " + url);
        }

        public static void Quit()
        {
            Engine.Report("quit");
            Engine.QuitRequested = true;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1080 by 1920 here; Unity reports the real screen or window size.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }
}
