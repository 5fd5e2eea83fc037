// Stand-in for the Unity engine: Input reports no device input unless the host feeds it (keys, touches, mouse).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Escape = 27, C = 99 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();
        static readonly List<Touch> _touches = new List<Touch>();
        static int _frame = -1;
        static bool _mouseDown;

        public static Vector3 mousePosition { get; set; }
        public static int touchCount { get { Expire(); return _touches.Count; } }

        // Host side: what the device reports during the next frame.
        public static void PressKey(KeyCode key) { Expire(); _keysDown.Add(key); _frame = Time.frameCount + 1; }
        public static void Tap(Vector2 position)
        {
            Expire();
            mousePosition = position;
            _mouseDown = true;
            _touches.Add(new Touch { position = position, phase = TouchPhase.Began });
            _frame = Time.frameCount + 1;
        }

        static void Expire()
        {
            if (_frame >= 0 && Time.frameCount > _frame) { _keysDown.Clear(); _touches.Clear(); _mouseDown = false; _frame = -1; }
        }

        public static bool GetKeyDown(KeyCode key) { Expire(); return _keysDown.Contains(key); }
        public static bool GetMouseButtonDown(int button) { Expire(); return button == 0 && _mouseDown; }
        public static Touch GetTouch(int index) { Expire(); return _touches[index]; }
    }
}
