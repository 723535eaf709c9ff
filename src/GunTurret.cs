using UnityEngine;

/// <summary>
/// Fires its bullet at the target every fireInterval seconds; RangeChecker sets the target.
/// </summary>
public class GunTurret : MonoBehaviour
{
	public GameObject bullet;
	public float fireInterval = 1f;

	Hero target;
	float currentInterval;

	public void SetTarget(Hero hero)
	{
		target = hero;
	}

	void Update()
	{
		if (target != null)
		{
			currentInterval += Time.deltaTime;
			if (currentInterval >= fireInterval)
			{
				currentInterval -= fireInterval;
				Vector2 toTarget = target.transform.position - transform.position;
				float angle = Mathf.Atan2(toTarget.y, toTarget.x) * Mathf.Rad2Deg;
				Instantiate(bullet, transform.position, Quaternion.Euler(0f, 0f, angle));
			}
		}
	}
}
