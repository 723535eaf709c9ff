/*
 * Breakable box that takes damage of any hit type and blinks its sprite off for 0.1 s on each hit.
 * At zero health it spawns a random explosion prefab and destroys itself.
 */
using System.Collections.Generic;
using Jalleren;
using UnityEngine;

public class DestructibleBox : Enemy
{
    public float helathPoints = 1000f;

    public List<GameObject> listExplosions = new List<GameObject>();

    float currentHp;
    float timeToShow;
    // Start is called before the first frame update
    void Start()
    {
        currentHp = helathPoints;
    }

    // Update is called once per frame
    void Update()
    {
        timeToShow -= Time.deltaTime;
        if (timeToShow <= 0)
        {
            GetComponent<SpriteRenderer>().enabled = true;
        }
    }

    public override void TakeDamage(float amount, HitType type)
    {
        FlashHited();
        currentHp -= amount;
        if (currentHp <= 0)
        {
            // Random.Range with ints excludes the upper bound, so any index in the list can be
            // chosen; an empty list fails here.
            int ran = Random.Range(0, listExplosions.Count);
            Instantiate(listExplosions[ran], GetComponent<SpriteRenderer>().bounds.center, transform.rotation);
            Destroy(gameObject);
        }
    }

    void FlashHited()
    {
        GetComponent<SpriteRenderer>().enabled = false;
        timeToShow = 0.1f;
    }
}
