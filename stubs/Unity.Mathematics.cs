// Stand-in for Unity.Mathematics: the float2 that the drawing calls take.
namespace Unity.Mathematics
{
    public struct float2
    {
        public float x;
        public float y;

        public static implicit operator float2(UnityEngine.Vector2 v) => new float2 { x = v.x, y = v.y };
    }
}
