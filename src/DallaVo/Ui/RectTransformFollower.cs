/*
 * Moves a RectTransform's screen rectangle every frame toward a target rectangle, easing by a
 * frame-rate independent factor and adding a sideways push. The target is another RectTransform's
 * screen rectangle, or the public rectangle field when followTransform is null.
 */
using UnityEngine;

namespace DallaVo.Ui
{
    public class RectTransformFollower : MonoBehaviour
    {
        [SerializeField] private Canvas canvas;
        [SerializeField] private RectTransform rectTransform;
        [SerializeField] private RectTransform followTransform;
        [SerializeField] private float displacement;
        [SerializeField] private float smoothing = 0.01f;

        public Rect rectangle;

        private Rect sourceRectangle;
        private Rect destinationRectangle;

        protected virtual void Update()
        {
            var sourceRect = rectTransform.GetScreenRectangle(canvas);
            var destinationRect = followTransform == null ? rectangle : followTransform.GetScreenRectangle(canvas);

            var distance = destinationRect.center - sourceRect.center;
            // The distance components are swapped, so x becomes y and y becomes x, and the push
            // acts across the direction of travel. A displacement of 0 gives no push.
            var displacementForce = new Vector2(distance.y, distance.x) * displacement;

            // With smoothing 0.01 and a 0.5 s frame, t = 1 - 0.01^0.5 = 0.9. A smaller smoothing
            // value closes the gap faster, and a value of 1 gives t = 0, so nothing moves.
            var t = 1 - Mathf.Pow(smoothing, Time.deltaTime);

            sourceRect.center += displacementForce * t;

            var rect = RectHelper.Lerp(sourceRect, destinationRect, t);

            rectTransform.SetScreenRectangle(canvas, rect);
        }
    }
}
