/*
 * Crouch move state: it stops horizontal motion on every update, ends on the frame the Crouch
 * button is released, and is always available, with no cooldown and no ghost.
 */
using UnityEngine;

namespace Jalleren
{
	public class CrouchingBms : IBlockingMoveState
	{
		private float currentActiveTime;

		public void updateVelocity(int facingDirection, ref Vector3 velocity, float deltaTime)
		{
			velocity.x = 0f;
			currentActiveTime += deltaTime;
		}

		public string getAnimationName()
		{
			return "Crouch";
		}

		public BlockingMoveState getType()
		{
			return BlockingMoveState.Crouching;
		}

		public bool hasEnded()
		{
			return Input.GetButtonUp("Crouch");
		}

		public void reset()
		{
			currentActiveTime = 0f;
		}

		public bool hasGhost()
		{
			return false;
		}

		public bool isAvailble()
		{
			return true;
		}

		public void update(float deltaTime)
		{
		}
	}
}
