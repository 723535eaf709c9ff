/*
 * Trigger that tracks heroes in range of the parent GunTurret and aims it at the one that entered
 * first, keeping insertion order in an OrderedDictionary keyed by heroName.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using UnityEngine;

class RangeChecker : MonoBehaviour {
	OrderedDictionary herosList = new OrderedDictionary();

	void OnTriggerEnter2D(Collider2D coll)
	{
		var heroObj = coll.gameObject;
		var hero = heroObj.GetComponent<Hero>();
		if (hero != null && !herosList.Contains(hero.heroName))
		{
			herosList.Add(hero.heroName, hero);
			UpdateTarget();
		}
	}

	void OnTriggerExit2D(Collider2D coll)
	{
		var heroObj = coll.gameObject;
		var hero = heroObj.GetComponent<Hero>();
		if (hero != null && herosList.Contains(hero.heroName))
		{
			herosList.Remove(hero.heroName);
			// Example: A then B enter, so the target is A; when A leaves, the target is cleared
			// and then set to B.
			RemoveTarget(hero);
		}
	}

	private void RemoveTarget(Hero hero)
	{
		var turret = GetComponentsInParent<GunTurret>()[0];
		turret.SetTarget(null);
		UpdateTarget();
	}

	private void UpdateTarget()
	{
		if (herosList.Count > 0)
		{
			var turret = GetComponentsInParent<GunTurret>()[0];
			object[] hero = new object[herosList.Values.Count];
			herosList.Values.CopyTo(hero, 0);
			var hh = (Hero)hero[0];
			turret.SetTarget(hh);
		}
	}
}
