/*
 * General pickup that adds amount to the stat chosen by type for a touching hero, unless that stat
 * is full, then spawns its effect and removes itself.
 */
using UnityEngine;

namespace Jalleren
{
    class PickablePack : MonoBehaviour
    {
        public HeroStatType type;
        public GameObject pickUpEffect;
        public float amount = 25f;

        private void OnTriggerEnter2D(Collider2D coll)
        {
            var heroObj = coll.gameObject;
            var hero = heroObj.GetComponent<Hero>();
            if (hero != null && !hero.IsMaxStat(type))
            {
                hero.AddStat(type, amount);
                Instantiate(pickUpEffect, GetComponent<SpriteRenderer>().bounds.center, transform.rotation);
                Destroy(gameObject);
            }
        }
    }
}
