/*
 * Upward dash with the same linear decay as the horizontal one. It ignores facingDirection and
 * zeroes x.
 */
using UnityEngine;

namespace Jalleren
{
	public class DashVerticalBms : IBlockingMoveState
	{
		private const float timeToReacharge = 1f;

		private float currentActiveTime;

		/// <summary>
		/// Starts at the full cooldown, so the first dash needs one second of update ticks, while
		/// the horizontal dash counter starts at zero.
		/// </summary>
		private float availbleTimerCouter = timeToReacharge;

		private float speed = 100f;

		private float endTime = 0.3f;

		public void updateVelocity(int facingDirection, ref Vector3 velocity, float deltaTime)
		{
			velocity.x = 0f;
			velocity.y = speed * (1f - currentActiveTime / endTime);
			currentActiveTime += deltaTime;
		}

		public string getAnimationName()
		{
			return "DashVertical";
		}

		public BlockingMoveState getType()
		{
			return BlockingMoveState.DashVertical;
		}

		public bool hasEnded()
		{
			return currentActiveTime >= endTime;
		}

		public void reset()
		{
			currentActiveTime = 0f;
			availbleTimerCouter = timeToReacharge;
		}

		public bool hasGhost()
		{
			return true;
		}

		public bool isAvailble()
		{
			return availbleTimerCouter <= 0f;
		}

		public void update(float deltaTime)
		{
			availbleTimerCouter -= deltaTime;
		}
	}
}
