/*
 * Gas cloud that hurts every hero inside its trigger, once on entry and then every dmgInterval
 * seconds while they stay. Switch toggles the collider, the sprite and this component together,
 * turning the hazard on or off.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Jalleren
{
	class GasDamager : Swichable
	{
		public float dmgAmount = 20f;
		public float dmgInterval = 0.4f;

		private float currentIntervalTime;

		/// <summary>
		/// Heroes are keyed by heroName, so two heroes sharing a name count as one.
		/// </summary>
		Dictionary<string, Hero> herosInGas = new Dictionary<string, Hero>();

		// Update is called once per frame
		void Update()
		{
			currentIntervalTime += Time.deltaTime;
			if (currentIntervalTime >= dmgInterval)
			{
				currentIntervalTime -= dmgInterval;
				foreach (var h in herosInGas.Values)
				{
					h.TakeDamage(dmgAmount, HitType.Normal);
				}
			}
		}

		void OnTriggerEnter2D(Collider2D coll)
		{
			Debug.Log("Collision detected");
			var heroObj = coll.gameObject;
			var hero = heroObj.GetComponent<Hero>();
			if (hero != null && !herosInGas.ContainsKey(hero.heroName))
			{
				herosInGas.Add(hero.heroName, hero);
				// Restarts the shared timer, so the next tick for all heroes is a full interval
				// later.
				currentIntervalTime = 0f;
				hero.TakeDamage(dmgAmount, HitType.Normal);
			}
		}

		void OnTriggerExit2D(Collider2D coll)
		{
			var heroObj = coll.gameObject;
			var hero = heroObj.GetComponent<Hero>();
			if (hero != null && herosInGas.ContainsKey(hero.heroName))
			{
				herosInGas.Remove(hero.heroName);
			}
		}

		public override void Switch()
		{
			var col = GetComponent<Collider2D>();
			var spr = GetComponent<SpriteRenderer>();
			col.enabled = !col.enabled;
			spr.enabled = !spr.enabled;
			this.enabled = !this.enabled;
		}
	}
}
