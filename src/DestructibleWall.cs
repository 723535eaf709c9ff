/*
 * Wall destroyed by a single Demolition or DemolitionStrong hit, whatever the amount; other hit
 * types leave it untouched.
 */
using Jalleren;
using UnityEngine;

public class DestructibleWall : Enemy
{
    public float helathPoints = 100f;
    public GameObject explosion;
    public override void TakeDamage(float amount, HitType type)
    {
        if(type==HitType.Demolition||type==HitType.DemolitionStrong){
        helathPoints-=amount;

        Instantiate(explosion,GetComponent<SpriteRenderer>().bounds.center, transform.rotation);
        Destroy(gameObject);
        }
    }
}
