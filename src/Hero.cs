/*
 * Base hero component with a static list of registered instances and virtual hooks for damage,
 * stats, forced state changes and upgrades. Here the hooks do nothing and return false or 0 until
 * a subclass overrides them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Hero : MonoBehaviour, IHitable
{
	/// <summary>
	/// Shared by all heroes. List.Add allows duplicates, so registering twice lists a hero twice,
	/// and each Remove drops only one entry.
	/// </summary>
	public static List<Hero> All = new List<Hero>();

	public Transform selfTarget;

	public string heroName;

	protected bool alive = true;

	public bool Alive
	{
		get
		{
			return alive;
		}
		set
		{
			alive = value;
		}
	}

	public virtual void Register()
	{
		All.Add(this);
	}

	public virtual void Unregister()
	{
		All.Remove(this);
	}

	public virtual void ForceChangeStateToo(Jalleren.MovementState moveState)
	{
	}	

	public virtual void TakeDamage(float amount, Jalleren.HitType type)
	{
	}

	public virtual bool IsMaxStat(Jalleren.HeroStatType type)
	{
		return false;
	}

	public virtual void AddStat(Jalleren.HeroStatType type, float amount)
	{
	}

	public virtual float GetStat(Jalleren.HeroStatType type)
	{
		return 0f;
	}

	public virtual void Upgrade(Jalleren.MovementState type)
	{
	}
}
