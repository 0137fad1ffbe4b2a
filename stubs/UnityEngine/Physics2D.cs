// Stand-in for the Unity engine's 2D physics (UnityEngine): bodies moved by their velocity, circle colliders and their contact messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }

    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePosition = 3
    }

    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    /// <summary>
    /// Moved by its velocity each step, with damping; no gravity. Mass and inertia are 1.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
        public RigidbodyConstraints2D constraints;
        public Vector2 linearVelocity;
        public float angularVelocity;
        public float linearDamping;
        public float angularDamping;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        public Vector2 worldCenterOfMass => position;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            linearVelocity += mode == ForceMode2D.Impulse ? force : force * Time.fixedDeltaTime;
        }

        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            angularVelocity += mode == ForceMode2D.Impulse ? torque : torque * Time.fixedDeltaTime;
        }

        internal void Step(float dt)
        {
            if (constraints != RigidbodyConstraints2D.FreezePosition)
            {
                position += linearVelocity * dt;
            }
            transform.rotation *= Quaternion.Euler(0, 0, angularVelocity * dt);
            linearVelocity *= 1 / (1 + dt * linearDamping);
            angularVelocity *= 1 / (1 + dt * angularDamping);
        }
    }

    /// <summary>
    /// A circle on its transform.
    /// </summary>
    public class Collider2D : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;

        internal bool Contains(Vector2 point) => Vector2.Distance(transform.position, point) <= radius;
    }

    public struct ContactPoint2D
    {
        public Vector2 normal;
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public ContactPoint2D[] contacts;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// Moves the bodies, then tells both objects of each pair of colliders that starts to overlap:
        /// OnTriggerEnter2D when either is a trigger, else OnCollisionEnter2D.
        /// </summary>
        internal static void Simulate(float dt)
        {
            foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                body.Step(dt);
            }
            var colliders = Object.FindObjectsOfType<Collider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    if (a.gameObject == b.gameObject || Vector2.Distance(a.transform.position, b.transform.position) > a.radius + b.radius)
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (touching.Contains((a, b)) || touching.Contains((b, a)))
                    {
                        continue;
                    }
                    if (a.isTrigger || b.isTrigger)
                    {
                        a.gameObject.SendMessage("OnTriggerEnter2D", b);
                        b.gameObject.SendMessage("OnTriggerEnter2D", a);
                    }
                    else
                    {
                        a.gameObject.SendMessage("OnCollisionEnter2D", Hit(b, a));
                        b.gameObject.SendMessage("OnCollisionEnter2D", Hit(a, b));
                    }
                }
            }
            touching = now;
        }

        /// <summary>
        /// What the receiver learns: the other object, and a normal pointing from it toward the
        /// receiver.
        /// </summary>
        static Collision2D Hit(Collider2D other, Collider2D receiver)
        {
            var normal = ((Vector2)(receiver.transform.position - other.transform.position)).normalized;
            return new Collision2D { gameObject = other.gameObject, contacts = new[] { new ContactPoint2D { normal = normal } } };
        }

        /// <summary>
        /// With a zero direction, as the game uses it: the colliders on the mask's layers under the
        /// point.
        /// </summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            return Object.FindObjectsOfType<Collider2D>()
                .Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.Contains(origin))
                .Select(c => new RaycastHit2D { collider = c }).ToArray();
        }
    }
}
