/*
 * Shears an Image's generated mesh after the base class has built it, shifting each vertex along
 * one axis by an amount that depends on where it sits on the other axis. OnPopulateMesh picks the
 * axis pair from skewingMode. Skew then finds the vertex range on the measuring axis through
 * FindMinMaxY or FindMinMaxX, and scales the shift by skewAngle relative to 45 degrees and by the
 * size captured in Awake. CalculateDistance chooses which edge stays put according to uniformSide.
 * ExecuteInEditMode makes this run in the editor too.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DallaVo.Ui
{
    [ExecuteInEditMode]
    public class SkewImage : Image
    {
        public enum SkewMode { Horizontal, Vertical }
        public enum UniformSide { Center, SideOne, SideTwo }

        /// <summary>
        /// Sets the inspector slider limits, and dividing skewAngle by this value gives a weight
        /// from -1 to 1.
        /// </summary>
        private const float maxSkewAngle = 45;

        [SerializeField] private SkewMode skewingMode;
        [SerializeField] private UniformSide uniformSide;
        [Range(-maxSkewAngle, maxSkewAngle)]
        [SerializeField] private float skewAngle;

        /// <summary>
        /// Is set only in Awake and is used as the full-size shift, so resizing the rect later does
        /// not change the skew amount.
        /// </summary>
        private Vector2 maxDimensions;

        protected override void Awake()
        {
            base.Awake();

            maxDimensions = GetMaxDimensions();
        }

        /// <summary>
        /// For Filled images, fillAmount is set to 1 while the rect size is read and is then
        /// restored, so the caller sees the original fill value.
        /// </summary>
        private Vector2 GetMaxDimensions()
        {
            if (type == Type.Filled)
            {
                var originFillAmount = fillAmount;
                fillAmount = 1;

                var dimensions = new Vector2(rectTransform.rect.width, rectTransform.rect.height);

                fillAmount = originFillAmount;
                return dimensions;
            }
            else
            {
                return new Vector2(rectTransform.rect.width, rectTransform.rect.height);
            }
        }

        protected override void OnPopulateMesh(VertexHelper toFill)
        {
            base.OnPopulateMesh(toFill);

            // A mesh with no indices is left exactly as built. This also keeps the min/max search
            // from reading vertex 0 of an empty mesh.
            if (toFill.currentIndexCount <= 0)
            {
                return;
            }

            switch (skewingMode)
            {
                case SkewMode.Horizontal:
                    // In Horizontal mode each vertex's y position is measured and it is moved
                    // along x, with the captured width as the full shift.
                    Skew(toFill, FindMinMaxY, skewAngle, maxDimensions.x, SkewMode.Horizontal, uniformSide);
                    break;
                case SkewMode.Vertical:
                    Skew(toFill, FindMinMaxX, skewAngle, maxDimensions.y, SkewMode.Vertical, uniformSide);
                    break;
            }
        }

        /// <summary>
        /// Worked example: width 100 and skewAngle 22.5 give a weight of 0.5, so actualSkewAmount
        /// is 50. If the y range is -50..50, span is 100. With SideOne, a vertex at y = -50 has
        /// distance 100 and moves 50 along x, while a vertex at y = 50 has distance 0 and stays
        /// put. A negative angle shifts in the opposite direction.
        /// </summary>
        private static void Skew(VertexHelper toFill, Func<VertexHelper, Vector2> minMaxFunc, float skewAngle, float maxAxisDimension, SkewMode mode, UniformSide side)
        {
            var range = minMaxFunc(toFill);
            var span = range.y - range.x;

            var angleSkewWeight = skewAngle / maxSkewAngle;
            var actualSkewAmount = maxAxisDimension * angleSkewWeight;

            // One vertex buffer is reused. PopulateUIVertex refills it for each index and
            // SetUIVertex writes it back to the same index.
            var vertex = UIVertex.simpleVert;
            var vertexCount = toFill.currentVertCount;

            for (var i = 0; i < vertexCount; i++)
            {
                toFill.PopulateUIVertex(ref vertex, i);

                float currentVertexDistance;

                switch (mode)
                {
                    case SkewMode.Horizontal:
                        currentVertexDistance = CalculateDistance(range, vertex.position.y, side);
                        break;
                    case SkewMode.Vertical:
                        currentVertexDistance = CalculateDistance(range, vertex.position.x, side);
                        break;
                    default:
                        throw new NotImplementedException($"No such state was found: {mode}");
                }

                var currentVertexDistanceWeight = currentVertexDistance / span;

                var skewValue = actualSkewAmount * currentVertexDistanceWeight;

                switch (mode)
                {
                    case SkewMode.Horizontal:
                        vertex.position.x += skewValue;
                        break;
                    case SkewMode.Vertical:
                        vertex.position.y += skewValue;
                        break;
                    default:
                        throw new NotImplementedException($"No such state was found: {mode}");
                }

                toFill.SetUIVertex(vertex, i);
            }
        }

        /// <summary>
        /// SideOne returns max - p, which is 0 at the max edge. SideTwo returns max + p, which is 0
        /// at p = -max, the min edge when the mesh is symmetric about the pivot. Center halves the
        /// distance from the nearer end's value: with range -50..50, p = 50 gives 50 and p = -50
        /// gives -50, so the two edges move in opposite directions.
        /// </summary>
        private static float CalculateDistance(Vector2 minMax, float currentVertexAxisPosition, UniformSide side)
        {
            switch (side)
            {
                case UniformSide.SideOne:
                    return minMax.y - currentVertexAxisPosition;
                case UniformSide.Center:
                    if (currentVertexAxisPosition > 0)
                    {
                        return (minMax.y + currentVertexAxisPosition) / 2;
                    }
                    else
                    {
                        return (minMax.x + currentVertexAxisPosition) / 2;
                    }
                case UniformSide.SideTwo:
                    return minMax.y + currentVertexAxisPosition;
                default:
                    throw new NotImplementedException($"No such state was found: {side}");
            }
        }

        /// <summary>
        /// Seeds both the min and the max with vertex 0, then scans every vertex and returns
        /// (lowest y, highest y). It needs at least one vertex.
        /// </summary>
        private Vector2 FindMinMaxY(VertexHelper toFill)
        {
            var minPosition = UIVertex.simpleVert;
            toFill.PopulateUIVertex(ref minPosition, 0);

            var maxPosition = UIVertex.simpleVert;
            toFill.PopulateUIVertex(ref maxPosition, 0);

            var vertex = UIVertex.simpleVert;
            for (var i = 0; i < toFill.currentVertCount; i++)
            {
                toFill.PopulateUIVertex(ref vertex, i);

                if (minPosition.position.y > vertex.position.y)
                {
                    minPosition = vertex;
                }

                if (maxPosition.position.y < vertex.position.y)
                {
                    maxPosition = vertex;
                }
            }

            return new Vector2(minPosition.position.y, maxPosition.position.y);
        }

        /// <summary>
        /// Same scan as FindMinMaxY, but on the x coordinate.
        /// </summary>
        private Vector2 FindMinMaxX(VertexHelper toFill)
        {
            var minPosition = UIVertex.simpleVert;
            toFill.PopulateUIVertex(ref minPosition, 0);

            var maxPosition = UIVertex.simpleVert;
            toFill.PopulateUIVertex(ref maxPosition, 0);

            var vertex = UIVertex.simpleVert;
            for (var i = 0; i < toFill.currentVertCount; i++)
            {
                toFill.PopulateUIVertex(ref vertex, i);

                if (minPosition.position.x > vertex.position.x)
                {
                    minPosition = vertex;
                }

                if (maxPosition.position.x < vertex.position.x)
                {
                    maxPosition = vertex;
                }
            }

            return new Vector2(minPosition.position.x, maxPosition.position.x);
        }
    }
}
