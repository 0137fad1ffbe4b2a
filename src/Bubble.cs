/*
 * Acts as the player's bubble. Projectiles that touch it are stored in a list, and a right-click
 * fires a random stored one from the fire point. Enemy contact costs health, briefly tints the
 * sprite toward magenta, and at zero health calls game over and sets the animator's Dead flag.
 * Health is reset from the stats each time the component is enabled.
 */
using DefaultNamespace;
using System.Collections.Generic;
using UnityEngine;
public class Bubble : MonoBehaviour
{
    public Transform T;
    private int health;
    public Stats stats;
    public Transform firePoint;
    public SpriteRenderer spriteRenderer;
    public Color color;
    public List<Projectile> projectiles = new List<Projectile>(0);
    public Animator animator;
    public void Rotate(float value)
    {
        // Maps value 0 to 90 degrees and 1 to -90 degrees about z, so 0.5 gives 0; Mathf.Lerp
        // clamps value into 0..1.
        this.transform.rotation = Quaternion.Euler(0f, 0f, Mathf.Lerp(90f, -90f, value));
    }
    private void OnEnable()
    {
        this.T = this.transform;
        this.health = this.stats.player.startingHealth;
    }
    private void Update()
    {
        if (Input.GetMouseButtonDown(1))
        {
            this.FireProjectile();
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        Enemy enemy;
        if (other.TryGetComponent<Enemy>(out enemy))
        {
            this.TakeDamage(enemy.damage);
            enemy.HitPlayer();
        }
        else
        {
            Projectile projectile;
            if (other.TryGetComponent(out projectile))
            {
                projectile.EnteredBubble();
                // Skipping a projectile that is already listed keeps a re-entering one from being
                // stored twice and fired twice.
                if (!this.projectiles.Contains(projectile))
                    this.projectiles.Add(projectile);
            }
        }
    }
    private void TakeDamage(int damage)
    {
        // Health floors at zero, so 3 health taking 5 damage gives 0.
        this.health = Mathf.Max(0, this.health - damage);
        if (health <= 0)
        {
            YouDied();
        }
        // Guarding crash
        if (spriteRenderer != null)
        {
            // The tint fraction is health over starting health, so 2 of 4 gives a colour halfway
            // between magenta and the base colour. The float cast avoids integer division.
            spriteRenderer.color = Color.Lerp(Color.magenta, color, (float)health / stats.player.startingHealth);
            // MakeWhite, named here by string, restores the base colour 0.1 seconds later.
            Invoke("MakeWhite", 0.1f);
        }
    }
    private void MakeWhite()
    {
        // Guarding crash
        if (spriteRenderer != null)
        {
            spriteRenderer.color = color;
        }
    }
    private void YouDied()
    {
        PlayerStuff.Instance.GameOver();
        animator.SetBool("Dead", true);
    }
    private void FireProjectile()
    {
        if (projectiles.Count == 0)
            return;
        // The integer Random.Range excludes its upper bound, so the index falls in 0..Count-1.
        var projectileIndex = Random.Range(0, projectiles.Count);
        var projectile = projectiles[projectileIndex];
        // Removing the projectile before firing lets it be collected again when it next enters the
        // bubble.
        projectiles.Remove(projectile);
        projectile.transform.position = firePoint.position;
        projectile.transform.rotation = firePoint.rotation;
        projectile.FireProjectile(firePoint.position, firePoint.up);
    }
}
