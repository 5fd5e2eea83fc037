// Stand-in for the Unity UI Extensions' VRInputModule: keeps the cursor position and the object the VR cursor
// points at, and sends submit to it.
using UnityEngine;

namespace UnityEngine.UI.Extensions
{
    public static class VRInputModule
    {
        public static Vector3 cursorPosition;
        public static GameObject Target { get; private set; }

        public static void PointerEnter(GameObject obj) { Target = obj; }

        public static void PointerExit(GameObject obj) { if (Target == obj) Target = null; }

        public static void PointerSubmit(GameObject obj)
        {
            var button = obj.GetComponent<Button>();
            if (button != null) button.Click();
        }
    }
}
