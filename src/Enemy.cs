/*
 * Set up by Init to face the bubble from a given position, the enemy then walks along its up
 * vector at the stats speed. Touching the bubble destroys it, while a bullet hit sets the
 * animator's Dead flag.
 */
using System;
using DefaultNamespace;
using UnityEngine;
public class Enemy : MonoBehaviour
{
	private Bubble bub;
	public Transform T;
	[SerializeField]
	private Stats stats;

	public int damage;

	public void Init(Bubble bub, Vector3 pos)
	{
		this.bub = bub;
		Vector3 toBubble = bub.transform.position - pos;
		float angle = CalculateClockwiseAngle(Vector3.up, toBubble.normalized);
		T = transform;
		T.rotation = Quaternion.Euler(0f, 0f, angle);
		T.position = pos;
		this.damage = stats.enemy.damage;
	}

	private void Update()
	{
		
		T.position += (transform.up * stats.enemy.walkSpeed) * Time.deltaTime;
	}
	public static float CalculateClockwiseAngle(Vector2 from, Vector2 to)
	{
		from.Normalize();
		to.Normalize();
		float dot = Vector2.Dot(from, to);
		// Atan2 of the cross product over the dot product gives a signed angle, and negatives wrap
		// into 0..360, so -90 becomes 270.
		float angle = Mathf.Atan2(from.x * to.y - from.y * to.x, dot) * Mathf.Rad2Deg;
		if (angle < 0f)
		{
			angle += 360f;
		}
		return angle;
	}
	public void HitPlayer()
	{
		GameObject.Destroy(gameObject);
	}
    public void hitByBullet()
    {
		GetComponent<Animator>().SetBool("Dead", true);
    }
	public void DestroyGameObject()
	{
		GameObject.Destroy(gameObject);
	}
}
