/*
 * Extension that expresses where one RectTransform sits in terms of another's anchoredPosition.
 * Passing null as the camera treats positions as screen-space overlay coordinates.
 */
namespace UnityEngine.UI.Extensions
{
    public static class RectTransformExtension
    {
        public static Vector2 switchToRectTransform(this RectTransform from, RectTransform to)
        {
            Vector2 localPoint;
            // Pivot-based offset of from's rect, added to its screen point before mapping.
            Vector2 fromPivotDerivedOffset = new Vector2(from.rect.width * from.pivot.x + from.rect.xMin, from.rect.height * from.pivot.y + from.rect.yMin);
            Vector2 screenP = RectTransformUtility.WorldToScreenPoint(null, from.position);
            screenP += fromPivotDerivedOffset;
            // Maps the screen point into to's local rectangle space.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(to, screenP, null, out localPoint);
            Vector2 pivotDerivedOffset = new Vector2(to.rect.width * to.pivot.x + to.rect.xMin, to.rect.height * to.pivot.y + to.rect.yMin);
            // Adds the local point to to's current anchoredPosition after removing to's own
            // pivot-based offset, giving a value usable as an anchoredPosition.
            return to.anchoredPosition + localPoint - pivotDerivedOffset;
        }
    }
}
