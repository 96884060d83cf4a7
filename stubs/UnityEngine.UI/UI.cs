// Stand-in for the Unity UI package: Graphic, MaskableGraphic, Image, Button, VertexHelper and UIVertex. Nothing
// is drawn: a rebuild fills the graphic's mesh, as the canvas does before drawing, and keeps it readable.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [field: SerializeField] public Color color { get; set; } = Color.white;
        [field: SerializeField] public Material material { get; set; }

        public RectTransform rectTransform => transform as RectTransform ?? gameObject.AddComponent<RectTransform>();

        /// <summary>
        /// The mesh of the last rebuild.
        /// </summary>
        public VertexHelper mesh { get; private set; }

        public void Rebuild()
        {
            mesh = new VertexHelper();
            OnPopulateMesh(mesh);
        }

        protected virtual void OnPopulateMesh(VertexHelper toFill)
        {
            toFill.AddQuad(rectTransform.rect);
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple,
            Filled
        }

        [field: SerializeField] public Type type { get; set; }
        [field: SerializeField] public float fillAmount { get; set; } = 1f;

        /// <summary>
        /// A filled image covers fillAmount of its width, from the left.
        /// </summary>
        protected override void OnPopulateMesh(VertexHelper toFill)
        {
            var rect = rectTransform.rect;
            if (type == Type.Filled)
            {
                rect.width *= fillAmount;
            }

            toFill.AddQuad(rect);
        }
    }

    public class Button : UIBehaviour
    {
        [field: SerializeField] public bool interactable { get; set; } = true;
        [field: SerializeField] public Image image { get; set; }
    }

    public class VertexHelper
    {
        private readonly List<UIVertex> vertices = new List<UIVertex>();
        private readonly List<int> indices = new List<int>();

        public int currentVertCount => vertices.Count;

        public int currentIndexCount => indices.Count;

        public void PopulateUIVertex(ref UIVertex vertex, int i) => vertex = vertices[i];

        public void SetUIVertex(UIVertex vertex, int i) => vertices[i] = vertex;

        /// <summary>
        /// Four corners, from the bottom left clockwise, in two triangles.
        /// </summary>
        internal void AddQuad(Rect rect)
        {
            var start = vertices.Count;
            foreach (var corner in new[] { new Vector3(rect.x, rect.y), new Vector3(rect.x, rect.y + rect.height), new Vector3(rect.x + rect.width, rect.y + rect.height), new Vector3(rect.x + rect.width, rect.y) })
            {
                vertices.Add(new UIVertex { position = corner });
            }

            indices.AddRange(new[] { start, start + 1, start + 2, start + 2, start + 3, start });
        }
    }

    public struct UIVertex
    {
        public Vector3 position;

        public static UIVertex simpleVert => new UIVertex();
    }
}
