using UnityEngine;

namespace Common.Utils
{
    public static class ComponentExtensions
    {
        /// <summary>
        /// The RectTransform of a UI component's GameObject.
        /// </summary>
        public static RectTransform rectTransform(this Component self)
        {
            return self.GetComponent<RectTransform>();
        }
    }
}
