using UnityEngine;

namespace DallaVo.Ui
{
    public static class RectHelper
    {
        public static Rect Lerp(Rect from, Rect to, float t)
        {
            return new Rect(
                from.x + (to.x - from.x) * t,
                from.y + (to.y - from.y) * t,
                from.width + (to.width - from.width) * t,
                from.height + (to.height - from.height) * t);
        }

        /// <summary>
        /// The rectangle moved by the offset's x and y.
        /// </summary>
        public static Rect Offset(this Rect rect, Vector3 offset)
        {
            return new Rect(rect.x + offset.x, rect.y + offset.y, rect.width, rect.height);
        }

        /// <summary>
        /// The rect transform's rectangle in screen pixels: its position, plus its local rectangle scaled by the
        /// canvas.
        /// </summary>
        public static Rect GetScreenRectangle(this RectTransform rectTransform, Canvas canvas)
        {
            var scale = canvas.scaleFactor;
            var rect = rectTransform.rect;
            var position = rectTransform.position;
            return new Rect(position.x + rect.x * scale, position.y + rect.y * scale, rect.width * scale, rect.height * scale);
        }

        /// <summary>
        /// Sizes and places the rect transform so that GetScreenRectangle gives the rectangle.
        /// </summary>
        public static void SetScreenRectangle(this RectTransform rectTransform, Canvas canvas, Rect rect)
        {
            var pivot = rectTransform.pivot;
            rectTransform.sizeDelta = rect.size / canvas.scaleFactor;
            rectTransform.position = new Vector3(rect.x + pivot.x * rect.width, rect.y + pivot.y * rect.height, rectTransform.position.z);
        }
    }
}
