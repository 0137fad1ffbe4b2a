// Stand-in for the paid gizmo-drawing asset (namespace Drawing): keeps the lines and circles of the last gizmo pass.
using System.Collections.Generic;
using Unity.Mathematics;
using UnityEngine;

namespace Drawing
{
    /// <summary>
    /// The engine calls DrawGizmos on each active one in every frame's gizmo pass.
    /// </summary>
    public abstract class MonoBehaviourGizmos : MonoBehaviour
    {
        public virtual void DrawGizmos()
        {
        }
    }

    public static class Draw
    {
        public static readonly CommandBuilder ingame = new CommandBuilder();
        public static CommandBuilder2D xy => ingame.xy;
        public static readonly List<(Vector3 a, Vector3 b, Color color)> lines = new();
        public static readonly List<(Vector2 center, float radius, Color color)> circles = new();

        internal static void Clear()
        {
            lines.Clear();
            circles.Clear();
        }
    }

    public class CommandBuilder
    {
        public readonly CommandBuilder2D xy = new CommandBuilder2D();

        public void Line(Vector3 a, Vector3 b, Color color)
        {
            Draw.lines.Add((a, b, color));
        }
    }

    /// <summary>
    /// Draws in the XY plane.
    /// </summary>
    public class CommandBuilder2D
    {
        public void Circle(float2 center, float radius, Color color)
        {
            Draw.circles.Add((new Vector2(center.x, center.y), radius, color));
        }

        public void Line(float2 a, float2 b, Color color)
        {
            Draw.lines.Add((new Vector2(a.x, a.y), new Vector2(b.x, b.y), color));
        }
    }
}
