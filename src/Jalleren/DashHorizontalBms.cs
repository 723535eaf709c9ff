/*
 * Horizontal dash in the facing direction. Its speed decays linearly to zero over endTime, and
 * reset arms a one-second cooldown that update counts down.
 */
using UnityEngine;

namespace Jalleren
{
	public class DashHorizontalBms : IBlockingMoveState
	{
		private const float timeToReacharge = 1f;

		private float currentActiveTime;

		private float availbleTimerCouter;

		private float speed = 100f;

		private float endTime = 0.3f;

		public void updateVelocity(int facingDirection, ref Vector3 velocity, float deltaTime)
		{
			velocity.y = 0f;
			// Speed is computed before time advances, so the first frame uses the full 100. At
			// 0.15 s of the 0.3 s, it is 50 times facingDirection.
			velocity.x = facingDirection * speed * (1f - currentActiveTime / endTime);
			currentActiveTime += deltaTime;
		}

		public string getAnimationName()
		{
			return "DashHorizontal";
		}

		public BlockingMoveState getType()
		{
			return BlockingMoveState.DashHorizontal;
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
