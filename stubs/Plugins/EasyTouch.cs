// Stand-in for the HedgehogTeam EasyTouch plug-in: the gesture events the game listens to. No device is read;
// the host raises a gesture with EasyTouch.Raise.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class BaseFinger
    {
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    /// <summary>
    /// Carries only positions and pinch delta; the plug-in's Gesture also reports finger index,
    /// touch count, swipe data, picked objects and more.
    /// </summary>
    public class Gesture : BaseFinger
    {
        public float deltaPinch;
    }

    public class EasyTouch : MonoBehaviour
    {
        public delegate void TouchStartHandler(Gesture gesture);
        public delegate void TouchDownHandler(Gesture gesture);
        public delegate void TouchUpHandler(Gesture gesture);
        public delegate void SimpleTapHandler(Gesture gesture);
        public delegate void DoubleTapHandler(Gesture gesture);
        public delegate void LongTapStartHandler(Gesture gesture);
        public delegate void LongTapHandler(Gesture gesture);
        public delegate void LongTapEndHandler(Gesture gesture);
        public delegate void DragStartHandler(Gesture gesture);
        public delegate void DragHandler(Gesture gesture);
        public delegate void DragEndHandler(Gesture gesture);
        public delegate void SwipeStartHandler(Gesture gesture);
        public delegate void SwipeHandler(Gesture gesture);
        public delegate void SwipeEndHandler(Gesture gesture);
        public delegate void TouchStart2FingersHandler(Gesture gesture);
        public delegate void PinchInHandler(Gesture gesture);
        public delegate void PinchOutHandler(Gesture gesture);
        public delegate void PinchEndHandler(Gesture gesture);

        public static event TouchStartHandler On_TouchStart;
        public static event TouchDownHandler On_TouchDown;
        public static event TouchUpHandler On_TouchUp;
        public static event SimpleTapHandler On_SimpleTap;
        public static event DoubleTapHandler On_DoubleTap;
        public static event LongTapStartHandler On_LongTapStart;
        public static event LongTapHandler On_LongTap;
        public static event LongTapEndHandler On_LongTapEnd;
        public static event DragStartHandler On_DragStart;
        public static event DragHandler On_Drag;
        public static event DragEndHandler On_DragEnd;
        public static event SwipeStartHandler On_SwipeStart;
        public static event SwipeHandler On_Swipe;
        public static event SwipeEndHandler On_SwipeEnd;
        public static event TouchStart2FingersHandler On_TouchStart2Fingers;
        public static event PinchInHandler On_PinchIn;
        public static event PinchOutHandler On_PinchOut;
        public static event PinchEndHandler On_PinchEnd;

        public bool enableUIMode = true;

        /// <summary>Host side: the device reports a gesture; name is the event's name without "On_".</summary>
        public static void Raise(string name, Gesture gesture)
        {
            switch (name)
            {
                case "TouchStart": On_TouchStart?.Invoke(gesture); break;
                case "TouchDown": On_TouchDown?.Invoke(gesture); break;
                case "TouchUp": On_TouchUp?.Invoke(gesture); break;
                case "SimpleTap": On_SimpleTap?.Invoke(gesture); break;
                case "DoubleTap": On_DoubleTap?.Invoke(gesture); break;
                case "LongTapStart": On_LongTapStart?.Invoke(gesture); break;
                case "LongTap": On_LongTap?.Invoke(gesture); break;
                case "LongTapEnd": On_LongTapEnd?.Invoke(gesture); break;
                case "DragStart": On_DragStart?.Invoke(gesture); break;
                case "Drag": On_Drag?.Invoke(gesture); break;
                case "DragEnd": On_DragEnd?.Invoke(gesture); break;
                case "SwipeStart": On_SwipeStart?.Invoke(gesture); break;
                case "Swipe": On_Swipe?.Invoke(gesture); break;
                case "SwipeEnd": On_SwipeEnd?.Invoke(gesture); break;
                case "TouchStart2Fingers": On_TouchStart2Fingers?.Invoke(gesture); break;
                case "PinchIn": On_PinchIn?.Invoke(gesture); break;
                case "PinchOut": On_PinchOut?.Invoke(gesture); break;
                case "PinchEnd": On_PinchEnd?.Invoke(gesture); break;
            }
        }
    }
}
