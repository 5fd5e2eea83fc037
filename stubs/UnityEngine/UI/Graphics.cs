// Stand-in for the Unity engine: UnityEngine.UI. Nothing is drawn: graphics keep their values; Button, Toggle,
// Slider and InputField raise their events when the host acts on them.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : EventSystems.UIBehaviour
    {
        public Color color { get; set; } = Color.white;
        Material _material;
        static Material _defaultMaterial;
        // Unset, a graphic has the UI's default material, as Unity's do.
        public virtual Material material { get { return _material ?? (_defaultMaterial ?? (_defaultMaterial = new Material((Shader)null))); } set { _material = value; } }
        public RectTransform rectTransform { get { return transform as RectTransform; } }
        public void SetNativeSize() { }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
    }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
        public Font font { get; set; }
    }

    public class Selectable : EventSystems.UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent
        {
            readonly List<Action> _listeners = new List<Action>();
            // The calls the scene binds (a component's method); a clone of the button calls the clone's component.
            readonly List<KeyValuePair<Object, System.Reflection.MethodInfo>> _persistent = new List<KeyValuePair<Object, System.Reflection.MethodInfo>>();
            public void AddListener(Action call) { _listeners.Add(call); }
            public void AddPersistentListener(Object target, System.Reflection.MethodInfo method) { _persistent.Add(new KeyValuePair<Object, System.Reflection.MethodInfo>(target, method)); }
            public void RemoveListener(Action call) { _listeners.Remove(call); }
            public void RemoveAllListeners() { _listeners.Clear(); }
            public void Invoke()
            {
                foreach (var l in _listeners.ToArray()) l();
                foreach (var p in _persistent.ToArray()) p.Value.Invoke(p.Key, null);
            }

            /// <summary>The event of a cloned button: the bound calls re-pointed into the clone, the listeners added at run time left out.</summary>
            internal ButtonClickedEvent Cloned(IDictionary<Object, Object> map)
            {
                var copy = new ButtonClickedEvent();
                foreach (var p in _persistent)
                    copy._persistent.Add(new KeyValuePair<Object, System.Reflection.MethodInfo>(map.TryGetValue(p.Key, out var mapped) ? mapped : p.Key, p.Value));
                return copy;
            }
        }

        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        /// <summary>Host side: a tap on the button (only an interactable, active one answers).</summary>
        public void Click() { if (interactable && isActiveAndEnabled) onClick.Invoke(); }
    }

    public class Slider : Selectable
    {
        public float value { get; set; }
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = "";
    }

    public class GraphicRaycaster : Behaviour { }
}
