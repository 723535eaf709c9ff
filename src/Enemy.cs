using Jalleren;
using UnityEngine;

/// <summary>
/// Base for things the hero can hit and lock on to. TakeDamage does nothing here.
/// </summary>
public class Enemy : MonoBehaviour, IHitable, ILockable
{
    public Vector2 GetTargetPostion()
    {
        return transform.position;
    }

    public virtual void TakeDamage(float amount, HitType type)
    {
    }
}
