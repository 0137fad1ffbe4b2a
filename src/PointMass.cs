/*
 * Holds a 2D particle whose velocity is a displacement per step. AddForce adds directly to
 * velocity, and ApplyVelocity moves position by velocity once per call.
 */
using System;
using UnityEngine;
using Drawing;
using Unity.Mathematics;

[System.Serializable]
public class PointMass
{
    public Vector2 position;
    public Vector2 velocity;
    public float mass = 1.0f;
    
    public PointMass() {}
    
    public PointMass(Vector2 position, Vector2 velocity) : this()
    {
        this.position = position;
        this.velocity = velocity;
    }
    
    public void AddForce(Vector2 force)
    {
        velocity += force;
    }

    public void ApplyVelocity()
    {
        position += velocity;
    }
    
    public void Draw()
    {
        // Draws a white circle of radius 0.1 in the XY plane.
        Drawing.Draw.ingame.xy.Circle((float2)position, 0.1f, Color.white);
    }

    public void DrawLine(PointMass otherPoint)
    {
        Drawing.Draw.ingame.Line((Vector3)position, (Vector3)otherPoint.position, Color.white);
    }
}
