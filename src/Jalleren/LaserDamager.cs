/*
 * Laser hazard whose collisions hurt heroes with hitType, an instant kill by default. Switch
 * toggles the collider and sprite of the child named Laser Swichable, which Start looks up, and
 * toggles this component too.
 */
using UnityEngine;

namespace Jalleren
{
	class LaserDamager : Swichable
	{
		GameObject laserRay;
		public float dmgAmount;
		public HitType hitType = HitType.InstaKill;

		// Start is called before the first frame update
		void Start()
		{
			var swich = transform.Find("Laser Swichable");
			if (swich != null)
			{
				laserRay = swich.gameObject;
			}
		}

		private void OnCollisionEnter2D(Collision2D coll)
		{
			var hero = coll.gameObject.GetComponent<Hero>();

			if (hero != null)
			{
				hero.TakeDamage(dmgAmount, hitType);
			}
		}

		public override void Switch()
		{
			var col = laserRay.GetComponent<Collider2D>();
			var spr = laserRay.GetComponent<SpriteRenderer>();
			col.enabled = !col.enabled;
			spr.enabled = !spr.enabled;
			this.enabled = !this.enabled;
		}
	}
}
