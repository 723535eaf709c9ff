/*
 * Pickup that gives a touching hero hpAmount health, spawns its effect at the sprite centre and
 * removes itself; a hero already at full health leaves it in place.
 */
using UnityEngine;

namespace Jalleren
{
    class HealthPack : MonoBehaviour
    {
        public GameObject pickUpEffect;
        public float hpAmount = 25f;

        private void OnTriggerEnter2D(Collider2D coll)
        {
            var heroObj = coll.gameObject;
            var hero = heroObj.GetComponent<Hero>();
            if (hero != null && !hero.IsMaxStat(HeroStatType.Health))
            {
                hero.AddStat(HeroStatType.Health, hpAmount);
                Instantiate(pickUpEffect, GetComponent<SpriteRenderer>().bounds.center, transform.rotation);
                Destroy(gameObject);
            }
        }
    }
}
