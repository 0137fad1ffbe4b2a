using DefaultNamespace;
using UnityEngine;

public class Projectile : MonoBehaviour
{

    [SerializeField] private Rigidbody2D rb;
    [SerializeField] private SpriteRenderer sr;
    [SerializeField] private Stats stats;
    [SerializeField] private float m_DragSpeed = 10;
    [SerializeField] private float m_RotationSpeed = 10;
    
    private Vector2 m_Offset;
    private Camera m_Camera;

    public bool Dangerous;
    private bool inBubble;
    
    private void Awake()
    {
        // Set the Camera.
        if (m_Camera == null)
        {
            m_Camera = Camera.main;
        }
    }

    private void Start()
    {
        Fire(Vector2.up);
    }

    /// <summary>
    /// While parked in the bubble, collisions neither hurt enemies nor bounce the projectile.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D other)
    {
        if (inBubble)
        {
            return;
        }
        // Only a projectile still marked Dangerous damages an enemy; BounceOff then clears the
        // flag, so each shot hurts at most one enemy.
        if (other.gameObject.TryGetComponent(out Enemy e) && Dangerous)
        {
            e.hitByBullet();
        }
        
        BounceOff(other);
    }
    
    public void Fire(Vector2 direction)
    {
        rb.linearDamping = 0;
        rb.AddForce(direction * stats.projectile.fireSpeed, ForceMode2D.Impulse);
    }

    /// <summary>
    /// After any bounce the projectile turns harmless, gains drag and spin, and drops to half alpha
    /// to show it.
    /// </summary>
    public void BounceOff(Collision2D other)
    {
        Dangerous = false;
        rb.linearDamping = stats.projectile.drag;
        rb.AddTorque(stats.projectile.rotationSpeed, ForceMode2D.Impulse);
        // Uses the first contact normal only; contacts must hold at least one entry.
        rb.AddForce(Vector2.Reflect(rb.linearVelocity, other.contacts[0].normal) * stats.projectile.bounce);
        rb.angularDamping = stats.projectile.angularDrag;
        
        Color c = sr.color;
        c.a = 0.5f;
        sr.color = c;
    }

    public void StartDrag(Vector2 mousePosition)
    {
        // Give a shift to the target position. The object doesn't snap to the mouse anymore.
        m_Offset = rb.worldCenterOfMass - mousePosition;
        // Constraints are cleared so a projectile frozen by EnteredBubble can move again once
        // grabbed.
        rb.constraints = RigidbodyConstraints2D.None;
    }
    
    public void DragObject(Vector2 mousePosition)
    {
        // Apply the shift to the target position and calculate the velocity on each 2D-axis.
        var force = ((mousePosition + m_Offset) - rb.position) * m_DragSpeed;
        // Velocity is proportional to the gap, so the body closes it quickly when far and eases in
        // when near; e.g. a gap of 0.5 with m_DragSpeed 10 gives speed 5.
        rb.linearVelocity = force;
        
        // Direction from the object's center to the mouse position.
        var direction = mousePosition - rb.worldCenterOfMass;
        
        // Normalized direction of movement.
        var difference = rb.linearVelocity.normalized;
        
        // Signed angle in degrees between both directions, scaled by the rotation speed.
        var value = Vector2.SignedAngle(direction, difference) * m_RotationSpeed;
        
        rb.constraints = RigidbodyConstraints2D.None;
        
        // Negated so the body turns toward the direction it is being pulled.
        rb.angularVelocity = -value;
    }
    
    public void StopDrag()
    {
    }

    /// <summary>
    /// Freezes the projectile in place as a kinematic body until FireProjectile relaunches it.
    /// </summary>
    public void EnteredBubble()
    {
        Debug.Log("Bullet entered bubble");
        inBubble = true;
        rb.bodyType = RigidbodyType2D.Kinematic;
        rb.linearVelocity = Vector2.zero;
        rb.constraints = RigidbodyConstraints2D.FreezePosition;
    }

    /// <summary>
    /// Relaunch resets every state BounceOff and EnteredBubble changed: dangerous, dynamic, no drag,
    /// full alpha, facing dir.
    /// </summary>
    public void FireProjectile(Vector3 pos, Vector3 dir)
    {
        Dangerous = true;
        inBubble = false;
        transform.position = pos;
        transform.rotation = Quaternion.Euler(0, 0, Enemy.CalculateClockwiseAngle(Vector3.up, dir));
        rb.bodyType = RigidbodyType2D.Dynamic;
        rb.constraints = RigidbodyConstraints2D.None;
        rb.linearDamping = 0;
        rb.angularDamping = 0;
        rb.AddForce(dir * stats.projectile.fireSpeed, ForceMode2D.Impulse);
        Color c = sr.color;
        c.a = 1;
        sr.color = c;
    }
}
