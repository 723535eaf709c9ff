/*
 * Moves a projectile forward from its rotation and, each frame, casts a ray along the path it
 * covered since the previous frame, so a fast shot cannot pass through a collider between frames.
 * A hit on the collision mask damages heroes and enemies as their flags allow. It can stop the
 * body on objects that are neither, and it can spawn the explosion and destroy the bullet.
 */
using Jalleren;
using UnityEngine;

public class BuletMover : MonoBehaviour
{
	public float speed = 10f;
	public float bulletLifeTime;
	public float bulletDmg = 25f;
	public HitType dmgType;
	public bool damageHeroes = true;
	public bool damageEnemies = true;
	public bool destoyOnHit = true;
	public GameObject explosion;

	public bool haltOnObstacleHit;
	public LayerMask collisionMask;

	float currentLifeTime;

	Rigidbody2D locRigidbody;
	Vector2 lastPostion;

	// Use this for initialization
	void Start()
	{
		locRigidbody = GetComponent<Rigidbody2D>();
		// Speed is added to any velocity the body already has, along the object's local right
		// axis.
		locRigidbody.velocity += (Vector2)transform.right * speed;
		lastPostion = locRigidbody.position;
	}

	void AddVelocity(Vector2 v)
	{
		var rb = GetComponent<Rigidbody2D>();
		// Only the horizontal part of v is applied.
		v.y = 0;
		rb.velocity += v;
	}


	// Update is called once per frame
	void Update()
	{
		currentLifeTime += Time.deltaTime;
		// A lifetime of 0 removes the bullet on its first Update.
		if (currentLifeTime >= bulletLifeTime)
		{
			Destroy(gameObject);
		}
		else
		{

			Vector2 newPosition = locRigidbody.position;
			Vector2 deltaPos = newPosition - lastPostion;
			float distance = deltaPos.magnitude;
			RaycastHit2D hit = Physics2D.Raycast(lastPostion, deltaPos, distance, collisionMask);
			Debug.DrawRay(lastPostion, deltaPos, Color.blue);

			if (hit)
			{
				var col = hit.collider;
				this.DetectedCol(col.gameObject, hit.point);
			}

			lastPostion = newPosition;
		}
	}

	void DetectedCol(GameObject hitedGameObject, Vector2 hitPoint)
	{
		if (damageHeroes == true)
		{
			Hero hero = hitedGameObject.GetComponent<Hero>();
			if (hero != null)
			{
				hero.TakeDamage(bulletDmg, dmgType);
			}
		}

		if (damageEnemies == true)
		{
			Enemy enemy = hitedGameObject.GetComponent<Enemy>();
			if (enemy != null)
			{
				enemy.TakeDamage(bulletDmg, dmgType);
			}
		}

		if (haltOnObstacleHit)
		{
			Hero hero = hitedGameObject.GetComponent<Hero>();
			Enemy enemy = hitedGameObject.GetComponent<Enemy>();
			if (hero == null && enemy == null)
			{
				locRigidbody.velocity = Vector3.zero;
				locRigidbody.angularVelocity = 0;
			}
		}

		if (destoyOnHit == true)
		{
			Instantiate(explosion, hitPoint, transform.rotation);
			Destroy(gameObject);
		}
	}
}
