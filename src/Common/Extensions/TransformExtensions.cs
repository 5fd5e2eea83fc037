using UnityEngine;

namespace Common.Extensions
{
    public static class TransformExtensions
    {
        /// <summary>
        /// Back to the parent's origin: zero local position and rotation, unit scale.
        /// </summary>
        public static void ResetLocal(this Transform self)
        {
            self.localPosition = Vector3.zero;
            self.localRotation = Quaternion.identity;
            self.localScale = Vector3.one;
        }

        /// <summary>
        /// Moves to the world x and y given, keeping z.
        /// </summary>
        public static void SetXY(this Transform self, float x, float y)
        {
            self.position = new Vector3(x, y, self.position.z);
        }
    }
}
