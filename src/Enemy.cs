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
		Vector3 a = bub.transform.position - pos;
		float num = Vector3.Angle(base.transform.up, a.normalized);
		num = CalculateClockwiseAngle(Vector3.up, a.normalized);
		T = base.transform;
		// With this z rotation, the enemy's up axis points at where the bubble stood at spawn.
		T.rotation = Quaternion.Euler(0f, 0f, num);
		T.position = pos;
		this.damage = stats.enemy.damage;
	}

	private void Update()
	{
		
		// The enemy walks along its up axis and does not re-aim as the bubble moves.
		T.position += (base.transform.up * stats.enemy.walkSpeed) * Time.deltaTime;
	}
	/// <summary>
	/// Gives the signed angle from `from` to `to`, mapped into the range 0–360°. For example, from
	/// up to left gives 90°.
	/// </summary>
	public static float CalculateClockwiseAngle(Vector2 from, Vector2 to)
	{
		from.Normalize();
		to.Normalize();
		float num = Vector2.Dot(from, to);
		float num2 = Mathf.Atan2(from.x * to.y - from.y * to.x, num) * 57.29578f;
		if (num2 < 0f)
		{
			num2 += 360f;
		}
		return num2;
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
