/*
 * Pickup that applies each MovementState in upgradeList to the touching hero, in list order, then
 * spawns its effect and removes itself.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Jalleren
{
    class PickableUpgrade : MonoBehaviour
    {
        public GameObject pickUpEffect;
        public List<MovementState> upgradeList = new List<MovementState>();

        private void OnTriggerEnter2D(Collider2D coll)
        {
            var heroObj = coll.gameObject;
            var hero = heroObj.GetComponent<Hero>();
            // There is no stat check here: any hero contact uses the pickup up, even with an empty
            // list.
            if (hero != null)
            {
                foreach (var up in upgradeList)
                {
                    hero.Upgrade(up);
                }

                Instantiate(pickUpEffect, GetComponent<SpriteRenderer>().bounds.center, transform.rotation);
                Destroy(gameObject);
            }
        }


    }
}
