/*
 * Geometry helpers for soft-body polygons. Even-odd ray casting tests whether a point lies inside
 * a polygon, given either as a vertex array or as a Shape's point masses. A closest-edge search
 * measures the distance from a point to each edge segment and reports the nearest edge and the
 * unit direction toward it. Each polygon is closed by wrapping the last vertex back to the first.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DefaultNamespace
{
    public static class PolygonUtils
    {
        public static bool IsPointInPolygon(Vector2 point, Vector2[] polygon)
        {
            // Works for convex and concave polygons.

            var crossings = 0;

            for (int i = 0, n = polygon.Length; i < n; i++)
            {
                var p1 = polygon[i];
                var p2 = polygon[(i + 1) % n];
                
                // An edge counts only when it straddles the horizontal line through the point; the
                // != of the two comparisons also skips flat edges, so the division below never
                // divides by zero.
                if (p1.y > point.y != p2.y > point.y)
                {
                    // t is where along the edge that line is crossed, and a crossing right of the
                    // point counts as a ray hit; e.g. edge (0,0)-(2,2) and point (0,1) give t=0.5
                    // and x=1>0, one crossing.
                    float t = (point.y - p1.y) / (p2.y - p1.y);
                    
                    if (p1.x + t * (p2.x - p1.x) > point.x)
                        crossings++;
                }
            }
            
            // An odd count of crossings means the point is inside.
            return crossings % 2 != 0;
        }
            
        public static bool IsPointInPolygon(Vector2 point, Shape shape)
        {
            // Works for convex and concave polygons.

            int crossings = 0;
            int n = shape.Points.Count;

            for (int i = 0; i < n; i++)
            {
                Vector2 p1 = shape.Points[i].position;
                Vector2 p2 = shape.Points[(i + 1) % n].position;
            
                if (p1.y > point.y != p2.y > point.y)
                {
                    float t = (point.y - p1.y) / (p2.y - p1.y);
                    if (p1.x + t * (p2.x - p1.x) > point.x)
                        crossings++;
                }
            }

            return crossings % 2 != 0;
        }

        /// <summary>
        /// Returns the index i of the edge from point i to point i+1 (wrapping) nearest the point;
        /// ties keep the earlier edge, and an empty list gives -1 with distance MaxValue.
        /// </summary>
        public static int FindClosestEdge(Vector2 point, List<PointMass> polygon, out float closestDistance, out Vector2 directionToEdge)
        {
            closestDistance = float.MaxValue;
            int closestEdgeIndex = -1;
            directionToEdge = Vector2.zero;

            for (int i = 0; i < polygon.Count; i++)
            {
                Vector2 p1 = polygon[i].position;
                Vector2 p2 = polygon[(i + 1) % polygon.Count].position;

                float distance = PointToSegmentDistance(point, p1, p2, out var direction);
                if (distance < closestDistance)
                {
                    closestDistance = distance;
                    closestEdgeIndex = i;
                    directionToEdge = direction;
                }
            }

            return closestEdgeIndex;
        }

        private static float PointToSegmentDistance(Vector2 point, Vector2 a, Vector2 b, out Vector2 direction)
        {
            Vector2 ab = b - a;
            // Projects the point onto the edge and clamps t to [0,1] so the nearest spot stays on
            // the segment; e.g. a=(0,0), b=(2,0), point (3,1) gives t=1.5 clamped to 1, projection
            // (2,0), distance about 1.41.
            float t = Mathf.Clamp(Vector2.Dot(point - a, ab) / Vector2.Dot(ab, ab), 0, 1);
            Vector2 projection = a + t * ab;
            // Points from the query point toward the segment; Unity's normalized yields zero when
            // the point lies on the segment.
            direction = (projection - point).normalized;
            return Vector2.Distance(point, projection);
        }
    }
}
