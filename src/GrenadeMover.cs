/*
 * Thrown grenade that explodes on its first collision, spawning the explosion effect and the
 * damager at its position; if it hits nothing before grenadeLifeTime it simply disappears.
 */
using UnityEngine;

class GrenadeMover : MonoBehaviour
{
	public float speedX = 10f;
	public float speedY = 1f;
	public float angularSpeed = 90;
	public float grenadeLifeTime;
	public GameObject explosion;
	public GameObject expDamager;
	float currentLifeTime;

	// Use this for initialization
	void Start()
	{

	}

	void AddVelocity(Vector2 v)
	{
		var rb = GetComponent<Rigidbody2D>();
		rb.velocity += v;
	}

	void SetFacingDirection(float facingDir)
	{
		var rb = GetComponent<Rigidbody2D>();
		// facingDir flips both throw and spin: with -1 and speedX 10 the grenade gets -10 along
		// its right axis and -90 spin.
		rb.velocity += (Vector2)transform.right * speedX * facingDir;
		rb.velocity += (Vector2)transform.up * speedY;
		rb.angularVelocity += angularSpeed * facingDir;
	}


	// Update is called once per frame
	void Update()
	{
		currentLifeTime += Time.deltaTime;
		if (currentLifeTime >= grenadeLifeTime)
		{
			Destroy(gameObject);
		}
	}

	private void OnCollisionEnter2D(Collision2D coll)
	{
		Instantiate(explosion, transform.position, transform.rotation);
		Instantiate(expDamager, transform.position, transform.rotation);
		Destroy(gameObject);
	}
}
