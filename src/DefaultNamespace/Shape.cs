/*
 * Soft-body polygon made of point masses joined by springs and drawn as gizmos. On enable it
 * registers with the collision system and builds Spring objects from index pairs into Points. Each
 * LateUpdate the springs add their forces to the point masses, and then every point applies its
 * velocity. Outside forces such as gravity reach it through ApplyForce, and the outline that is
 * drawn and tested is Points in order, closed back to the first.
 */
using System.Collections.Generic;
using Drawing;
using UnityEngine;

namespace DefaultNamespace
{
    public class Shape : MonoBehaviourGizmos
    {
        /// <summary>
        /// Names two entries of Points to join with a spring; both indices must be in range
        /// whenever the shape is enabled or drawn.
        /// </summary>
        [System.Serializable]
        public struct SpringIntPair
        {
            public int a;
            public int b;
        }

        public bool UsesGravity = false;
        public bool Editing = false;

        public List<PointMass> Points = new();
        public List<SpringIntPair> SpringInts = new();
        public List<Spring> Springs = new();
        public float Mass = 1;
        /// <summary>
        /// Stiffness handed to each spring when springs are rebuilt on enable; changing it later
        /// has no effect until the next enable.
        /// </summary>
        public float elasticity;

        private void OnEnable()
        {
            CollisionResolution.instance.Add(this);
            // Rest length is the distance at enable time, so the current pose is the relaxed
            // shape. Springs is rebuilt, so each enable leaves one spring per pair.
            Springs.Clear();
            foreach (var spr in SpringInts)
            {
                var a = Points[spr.a];
                var b = Points[spr.b];
                Springs.Add(new Spring(a, b, Vector2.Distance(a.position, b.position), elasticity));
            }
        }

        /// <summary>
        /// New points start at rest and get no springs until a pair is added to SpringInts and the
        /// shape is enabled again.
        /// </summary>
        public void MakePoint(Vector2 point)
        {
            PointMass pointMass = new PointMass(point, Vector2.zero);
            Points.Add(pointMass);
        }

        /// <summary>
        /// Axis-aligned box around all point positions with zero depth; e.g. points (0,0) and (4,2)
        /// give center (2,1) and size (4,2).
        /// </summary>
        public Bounds GetBounds()
        {
            if (Points == null || Points.Count == 0)
            {
                throw new System.ArgumentException("Points array must not be null or empty.");
            }

            Vector2 min = Points[0].position;
            Vector2 max = Points[0].position;

            foreach (var point in Points)
            {
                min = Vector2.Min(min, point.position);
                max = Vector2.Max(max, point.position);
            }

            Vector2 center = (min + max) * 0.5f;
            Vector2 size = max - min;

            return new Bounds(center, size);
        }

        /// <summary>
        /// Springs run first so their forces are already added when each point's ApplyVelocity runs
        /// this frame.
        /// </summary>
        private void LateUpdate()
        {
            foreach (var spring in Springs)
            {
                spring.ApplyForces();
            }

            foreach (var point in Points)
            {
                point.ApplyVelocity();
            }
        }

        public override void DrawGizmos()
        {
            DrawPoints();
            DrawSprings();
        }

        void DrawPoints()
        {
            if (Points.Count == 0)
            {
                return;
            }

            // Each point is drawn with a line to the next, and the last links back to the first,
            // outlining the closed polygon.
            for (var i = 0; i < Points.Count; i++)
            {
                PointMass point = Points[i];
                point.Draw();

                PointMass point2 = Points[(i + 1) % Points.Count];
                point.DrawLine(point2);
            }
        }

        void DrawSprings()
        {
            if (Points.Count == 0 || SpringInts.Count == 0)
            {
                return;
            }

            for (int i = 0; i < SpringInts.Count; i++)
            {
                var spring = SpringInts[i];
                var a = Points[spring.a].position;
                var b = Points[spring.b].position;
                // Each spring is drawn both in the game view and as an editor gizmo.
                Draw.ingame.xy.Line(a, b, Color.magenta);
                Draw.xy.Line(a, b, Color.magenta);
            }
        }

        /// <summary>
        /// The same force goes to every point, so the total force on the shape grows with its point
        /// count.
        /// </summary>
        public void ApplyForce(Vector2 force)
        {
            foreach (var point in Points)
            {
                point.AddForce(force);
            }
        }
    }
}
