/*
 * A single hero stat, clamped between its bounds, with an optional timed recharge.
 */
using System;
using UnityEngine;

namespace Jalleren
{
	[Serializable]
	public class HeroStat
	{
		public HeroStatType type;

		public float currentValue;

		public float maxValue;

		public float minValue;

		public float reachargeValue;

		public float rechargeTime;

		private float lastRechargeTime;

		public void Recharge()
		{
			// A zero rechargeTime turns recharge off. The loop catches up on long frames: with
			// rechargeTime 0.5, a 1.2 s frame adds reachargeValue twice and carries 0.2 forward.
			if (rechargeTime != 0f)
			{
				lastRechargeTime += Time.deltaTime;
				while (lastRechargeTime >= rechargeTime)
				{
					currentValue += reachargeValue;
					lastRechargeTime -= rechargeTime;
					if (currentValue > maxValue)
					{
						currentValue = maxValue;
					}
				}
			}
		}

		public bool IsMax()
		{
			return currentValue >= maxValue;
		}

		public bool IsMin()
		{
			return currentValue <= minValue;
		}

		public void AddStat(float amount)
		{
			currentValue += amount;
			currentValue = Mathf.Clamp(currentValue, minValue, maxValue);
		}

		public float GetStatPercent()
		{
			// Guards against dividing by zero. The ratio does not take minValue into account.
			if (maxValue != 0f)
			{
				return currentValue / maxValue;
			}
			return 0f;
		}
	}
}
