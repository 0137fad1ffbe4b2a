/*
 * Keeps a single instance that checks every ordered pair of registered shapes each frame. Because
 * both (i,j) and (j,i) are visited, each shape's points get tested against the other. For each
 * point of one shape inside the other, it finds the closest edge and treats that edge's midpoint
 * as a second point mass for a velocity exchange. It then pushes the point and both edge endpoints
 * half the distance each along the normal. Shapes join through Add, which ignores duplicates.
 */
using System.Collections.Generic;
using DefaultNamespace;
using UnityEngine;
public class CollisionResolution : MonoBehaviour
{
    public static CollisionResolution instance;
    public List<Shape> shapes;
    private void Awake()
    {
        // A later instance destroys its own GameObject, so the first one to run Awake stays as the
        // instance.
        if (instance != null)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;
    }
    public void FigureOutCollision()
    {
        for (int i = 0; i < shapes.Count; i++)
        {
            var shape1 = shapes[i];
            for (int j = 0; j < shapes.Count; j++)
            {
                if (i != j)
                {
                    var shape2 = shapes[j];
                    if (TheseShapesCollide(shape1, shape2))
                    {
                        ResolveCollision(shape1, shape2);
                    }
                }
            }
        }
    }
    public bool TheseShapesCollide(Shape shape1, Shape shape2)
    {
        // Overlapping bounds is only a coarse test; actual penetration is checked per point in
        // ResolveCollision.
        if (shape1.GetBounds().Intersects(shape2.GetBounds()) == false)
            return false;
        return true;
    }
    private void ResolveCollision(Shape shape1, Shape shape2)
    {
        // One point mass is reused for every hit, with its position and velocity overwritten each
        // time.
        PointMass p2 = new PointMass();
        for (int i = 0; i < shape1.Points.Count; i++)
        {
            if (PolygonUtils.IsPointInPolygon(shape1.Points[i].position, shape2))
            {
                float distance;
                Vector2 normal;
                var edge = PolygonUtils.FindClosestEdge(shape1.Points[i].position, shape2.Points, out distance, out normal);
                // The index wraps so the last vertex joins the first; with 4 points, edge 3 ends
                // at point 0.
                var edgeLastPointIndex = (edge + 1) % shape2.Points.Count;
                p2.position = Vector2.Lerp(shape2.Points[edge].position, shape2.Points[edgeLastPointIndex].position, 0.5f);
                p2.velocity = Vector2.Lerp(shape2.Points[edge].velocity, shape2.Points[edgeLastPointIndex].velocity, 0.5f);
                Utils.ResolveCollision(ref shape1.Points[i].velocity, shape1.Mass, shape1.Points[i].position, ref p2.velocity, shape2.Mass, p2.position);
                shape1.Points[i].position += normal * (distance * 0.5f);
                shape2.Points[edge].position += -normal * (distance * 0.5f);
                // Both edge endpoints receive the same post-collision midpoint velocity.
                shape2.Points[edge].velocity = p2.velocity;
                shape2.Points[edgeLastPointIndex].position += -normal * (distance * 0.5f);
                shape2.Points[edgeLastPointIndex].velocity = p2.velocity;
            }
        }
    }
    private void Update()
    {
        this.FigureOutCollision();
    }
    public void Add(Shape shape)
    {
        if (this.shapes.Contains(shape))
            return;
        this.shapes.Add(shape);
    }
}
