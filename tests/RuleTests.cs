/*
 * Pins down, by example, the geometry and physics helpers the program relies on: point-in-polygon,
 * closest edge, collision response, spring force, clockwise angle and shape bounds. Each shape is
 * built on an inactive game object and filled point by point. The assembly attribute makes the
 * tests run one at a time.
 */
using System;
using System.Collections.Generic;
using DefaultNamespace;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The rules that the jobs rest on.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// The fourth vertex (2,1) is pulled inward, cutting a notch down from the top edge, so (2,3)
    /// lies in the notch and outside the polygon.
    /// </summary>
    static readonly Vector2[] notched = { new(0, 0), new(4, 0), new(4, 4), new(2, 1), new(0, 4) };

    /// <summary>
    /// A shape that is not yet enabled, holding the given points.
    /// </summary>
    static Shape MakeShape(params Vector2[] points)
    {
        var go = new GameObject("shape");
        // Deactivating first keeps Unity from calling the Shape's Awake or OnEnable when the
        // component is added.
        go.SetActive(false);
        var shape = go.AddComponent<Shape>();
        Array.ForEach(points, shape.MakePoint);
        return shape;
    }

    [Fact]
    public void PointInPolygonCountsCrossings()
    {
        Assert.True(PolygonUtils.IsPointInPolygon(new Vector2(1, 1), notched));
        Assert.False(PolygonUtils.IsPointInPolygon(new Vector2(5, 1), notched));
        Assert.False(PolygonUtils.IsPointInPolygon(new Vector2(2, 3), notched));
        // An empty outline contains no point.
        Assert.False(PolygonUtils.IsPointInPolygon(new Vector2(1, 1), new Vector2[0]));
        var shape = MakeShape(notched);
        // The Shape overload must agree with the array one: at y = 2 the notch spans x from about
        // 1.33 to 2.67, so (3,2) is inside.
        Assert.True(PolygonUtils.IsPointInPolygon(new Vector2(3, 2), shape));
        Assert.False(PolygonUtils.IsPointInPolygon(new Vector2(2, 3), shape));
    }

    [Fact]
    public void ClosestEdgeGivesIndexDistanceAndDirection()
    {
        var square = MakeShape(new(0, 0), new(4, 0), new(4, 4), new(0, 4)).Points;
        // Edge 1 runs from (4,0) to (4,4); from (3,2) it is 1 away, and the direction points
        // toward it along +x.
        Assert.Equal(1, PolygonUtils.FindClosestEdge(new Vector2(3, 2), square, out var distance, out var direction));
        Assert.Equal(1, distance, 4);
        Assert.Equal(1, direction.x, 4);
        // With no points there is no edge, so the index is -1 and the distance stays
        // float.MaxValue.
        Assert.Equal(-1, PolygonUtils.FindClosestEdge(new Vector2(3, 2), new List<PointMass>(), out distance, out _));
        Assert.Equal(float.MaxValue, distance);
    }

    [Fact]
    public void ElasticCollisionExchangesNormalVelocity()
    {
        Vector2 v1 = new(1, 0), v2 = new(-1, 0);
        // Equal masses meeting head-on along the normal swap their velocities.
        Utils.ResolveCollision(ref v1, 1, Vector2.zero, ref v2, 1, new Vector2(1, 0));
        Assert.Equal(-1, v1.x, 4);
        Assert.Equal(1, v2.x, 4);
        v1 = new(2, 1);
        v2 = Vector2.zero;
        Utils.ResolveCollision(ref v1, 1, Vector2.zero, ref v2, 3, new Vector2(1, 0));
        // With masses 1 and 3, momentum along the normal stays 2, and the y part, tangent to the
        // normal, is left unchanged.
        Assert.Equal(2, v1.x + 3 * v2.x, 4);
        Assert.Equal(1, v1.y, 4);
    }

    [Fact]
    public void StretchedSpringPullsEndsTogether()
    {
        PointMass a = new(Vector2.zero, Vector2.zero), b = new(new Vector2(3, 0), Vector2.zero);
        new Spring(a, b, 1, 2).ApplyForces();
        // The ends change velocity equally and oppositely, a by +4 and b by -4.
        Assert.Equal(4, a.velocity.x, 4);
        Assert.Equal(-4, b.velocity.x, 4);
    }

    [Fact]
    public void ClockwiseAngleRunsFromZeroTo360()
    {
        Assert.Equal(90, Enemy.CalculateClockwiseAngle(Vector2.up, new Vector2(-1, 0)), 3);
        Assert.Equal(270, Enemy.CalculateClockwiseAngle(Vector2.up, new Vector2(1, 0)), 3);
    }

    [Fact]
    public void BoundsBoxThePointsAndNeedOne()
    {
        // x spans 1 to 3 and y spans -1 to 5, giving min (1,-1) and size (2,6).
        var bounds = MakeShape(new(1, 2), new(3, -1), new(2, 5)).GetBounds();
        Assert.Equal(new Vector3(1, -1), bounds.min);
        Assert.Equal(new Vector3(2, 6), bounds.size);
        // A shape with no points throws ArgumentException.
        Assert.Throws<ArgumentException>(() => MakeShape().GetBounds());
    }
}
