/*
 * Hooke-style spring between two point masses. The force is elasticity times the stretch beyond
 * rest length, along the line from A to B. It is added to A and subtracted from B, so a stretched
 * spring pulls its ends together and a squashed one pushes them apart.
 */
using UnityEngine;

namespace DefaultNamespace
{
    public class Spring
    {
        private PointMass m_A;
        private PointMass m_B;
        private float m_RestLength;
        private float m_Elasticity;

        public Spring(PointMass a, PointMass b, float restLength, float elasticity)
        {
            m_A = a;
            m_B = b;
            m_RestLength = restLength;
            m_Elasticity = elasticity;
        }

        public void ApplyForces()
        {
            Vector2 deltaVector = m_B.position - m_A.position;
            float currentDistance = deltaVector.magnitude;
            float extensionFromRestLength = currentDistance - m_RestLength;
            Vector2 forceToApply = m_Elasticity * extensionFromRestLength * deltaVector.normalized;

            m_A.AddForce(forceToApply);
            m_B.AddForce(-forceToApply);
        }
    }
}
