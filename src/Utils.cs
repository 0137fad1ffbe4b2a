using UnityEngine;
public static class Utils
{
    /// <summary>
    /// Elastic collision of two discs: the tangential components are kept, the normal components
    /// are exchanged by 1D elastic formulas.
    /// </summary>
    public static void ResolveCollision(ref Vector2 v1, float m1, Vector2 p1, ref Vector2 v2, float m2, Vector2 p2)
    {
        // normal direction
        Vector2 un = (p2 - p1).normalized;
        // tangent direction
        Vector2 ut = new Vector2(-un.y, un.x);

        // project the velocities onto the normal and tangent directions
        float v1n = Vector2.Dot(v1, un);
        float v1t = Vector2.Dot(v1, ut);
        float v2n = Vector2.Dot(v2, un);
        float v2t = Vector2.Dot(v2, ut);

        // new normal velocities
        float v1nTag = (v1n * (m1 - m2) + 2.0f * m2 * v2n) / (m1 + m2);
        // p1 equal to p2 gives a zero normal, leaving both velocities as only their zero
        // tangential parts; m1 + m2 must be non-zero.
        float v2nTag = (v2n * (m2 - m1) + 2.0f * m1 * v1n) / (m1 + m2);

        // convert the scalar normal and tangential velocities into vectors
        Vector2 v1nTagVector = v1nTag * un;
        Vector2 v1tVector = v1t * ut;
        Vector2 v2nTagVector = v2nTag * un;
        Vector2 v2tVector = v2t * ut;

        // update the velocities
        v1 = v1nTagVector + v1tVector;
        v2 = v2nTagVector + v2tVector;
    }
}
