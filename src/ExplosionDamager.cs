/*
 * Damage area spawned for an explosion that removes itself after damagerLifeTime. On each
 * collision it hurts the Hero and Enemy components it touches, as damageHeroes and damageEnemies
 * allow.
 */
using System.Collections.Generic;
using Jalleren;
using UnityEngine;

class ExplosionDamager : MonoBehaviour
{
    public float damagerLifeTime;
    public float explossionDmg = 100f;
    public HitType dmgType = HitType.Demolition;
    public bool damageHeroes = true;
    public bool damageEnemies = true;

    /// <summary>
    /// Instance IDs of components already hurt, so repeated contacts with the same object deal
    /// damage only once.
    /// </summary>
    HashSet<int> alreadyDamaged = new HashSet<int>();

    float currentLifeTime;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        currentLifeTime += Time.deltaTime;
        if (currentLifeTime >= damagerLifeTime)
        {
            Destroy(gameObject);
        }
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {

        IHitable objHit;
        if (damageHeroes)
        {
            objHit = coll.gameObject.GetComponent<Hero>();
            AddDamage(objHit);
        }

        if (damageEnemies)
        {
            objHit = coll.gameObject.GetComponent<Enemy>();
            AddDamage(objHit);
        }
    }

    private void AddDamage(IHitable hitable)
    {
        if (hitable != null)
        {
            // An object holding both a Hero and an Enemy is hit twice, once per component ID.
            int id = ((MonoBehaviour)hitable).GetInstanceID();
            if (!alreadyDamaged.Contains(id))
            {
                hitable.TakeDamage(explossionDmg, dmgType);
                alreadyDamaged.Add(id);
            }
        }
    }
}
