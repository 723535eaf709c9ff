/*
 * Pickup that gives a touching hero energyAmount energy, spawns its effect at the sprite centre
 * and removes itself; a hero already at full energy leaves it in place.
 */
using UnityEngine;

namespace Jalleren
{
    class EnergyPack : MonoBehaviour
    {
        public GameObject pickUpEffect;
        public float energyAmount = 25f;

        private void OnTriggerEnter2D(Collider2D coll)
        {
            var heroObj = coll.gameObject;
            var hero = heroObj.GetComponent<Hero>();
            if (hero != null && !hero.IsMaxStat(HeroStatType.Energy))
            {
                hero.AddStat(HeroStatType.Energy, energyAmount);
                Instantiate(pickUpEffect, GetComponent<SpriteRenderer>().bounds.center, transform.rotation);
                Destroy(gameObject);
            }
        }
    }
}
