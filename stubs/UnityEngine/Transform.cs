// Stand-in for the Unity engine's Transform and RectTransform: local values, with world values composed through
// the parents.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        [field: SerializeField] public Vector3 localPosition { get; set; }
        [field: SerializeField] public Quaternion localRotation { get; set; } = Quaternion.identity;
        [field: SerializeField] public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get; private set; }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
            set => localPosition = parent == null ? value : Vector3.Scale(Quaternion.Inverse(parent.rotation) * (value - parent.position), Inverse(parent.lossyScale));
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;

        private Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            var worldPosition = position;
            var worldRotation = rotation;

            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);

            // Only position and rotation are restored in this stub; Unity's SetParent with
            // worldPositionStays also changes localScale to keep the world scale.
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        /// <summary>
        /// Takes the place of the object's previous transform, as a RectTransform does when it is added.
        /// </summary>
        internal void TakeOver(Transform previous)
        {
            localPosition = previous.localPosition;
            localRotation = previous.localRotation;
            localScale = previous.localScale;
            SetParent(previous.parent, false);
            previous.SetParent(null, false);

            foreach (var child in previous.children.ToArray())
            {
                child.SetParent(this, false);
            }
        }

        private static Vector3 Inverse(Vector3 scale) => new Vector3(1 / scale.x, 1 / scale.y, 1 / scale.z);
    }

    public sealed class RectTransform : Transform
    {
        /// <summary>
        /// This stub's rect is always sizeDelta placed by the pivot, while Unity's also adds the
        /// anchor span times the parent's size.
        /// </summary>
        [field: SerializeField] public Vector2 sizeDelta { get; set; }
        [field: SerializeField] public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        /// <summary>
        /// The rectangle in local space, placed around the pivot.
        /// </summary>
        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
    }
}
