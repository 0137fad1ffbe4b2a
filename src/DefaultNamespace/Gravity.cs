/*
 * Each frame adds the same gravity vector as a force to every listed shape, which passes it to
 * each of its points.
 */
using Drawing;
using UnityEngine;
using System.Collections.Generic;
using Unity.Mathematics;
namespace DefaultNamespace
{
    public class Gravity : MonoBehaviour
    {
        public List<Shape> shapes;
        public Vector2 gravity;

        private void Update()
        {
            foreach (var shape in shapes)
            {
                shape.ApplyForce(gravity);
            }
        }
    }
}
