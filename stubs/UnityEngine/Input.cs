// Stand-in for the Unity engine: Input. No device is read: it reports no touches or clicks, and a key only when the
// host presses it (PressKey), down for the next frame; a tap that the host puts on a collider (TapCollider) sends
// OnMouseDown to the scripts of its object, as Unity does.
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
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static int touchCount { get { return 0; } }

        static KeyCode _pressed;
        static int _pressedFrame = -1;

        /// <summary>Host side: the device's key goes down in the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            _pressed = key;
            _pressedFrame = Time.frameCount + 1;
        }

        /// <summary>A fresh player (Runtime.Reset): no key is down, whatever the frame count reaches.</summary>
        internal static void Reset() { _pressed = KeyCode.None; }

        /// <summary>Host side: the device's tap on the object's collider.</summary>
        public static void TapCollider(GameObject target)
        {
            foreach (var script in target.GetComponents<MonoBehaviour>()) Runtime.Send(script, "OnMouseDown");
        }

        public static bool GetKeyDown(KeyCode key) { return key == _pressed && Time.frameCount == _pressedFrame; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static Touch GetTouch(int index) { throw new System.ArgumentException("Index out of bounds."); }
    }
}
