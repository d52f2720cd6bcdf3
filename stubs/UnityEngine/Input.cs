// Stand-in for the Unity engine: Input, the touches and keys that the host gives a frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private static Touch[] _touches = new Touch[0];
        private static Touch[] _nextTouches = new Touch[0];
        private static HashSet<KeyCode> _keys = new HashSet<KeyCode>();
        private static HashSet<KeyCode> _nextKeys = new HashSet<KeyCode>();

        public static Touch[] touches => (Touch[])_touches.Clone();

        public static Touch GetTouch(int index) { return _touches[index]; }

        // A key the host presses is down (and held) for that one frame.
        public static bool GetKeyDown(KeyCode key) { return _keys.Contains(key); }
        internal static void SetNext(Touch[] touches) { _nextTouches = touches ?? new Touch[0]; }
        internal static void PressNext(KeyCode key) { _nextKeys.Add(key); }

        internal static void BeginFrame()
        {
            _touches = _nextTouches;
            _keys = _nextKeys;
            _nextTouches = new Touch[0];
            _nextKeys = new HashSet<KeyCode>();
        }

        internal static void EndFrame()
        {
            _touches = new Touch[0];
            _keys.Clear();
        }
    }
}
