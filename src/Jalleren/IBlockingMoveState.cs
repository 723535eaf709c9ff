using UnityEngine;

namespace Jalleren
{
	/// <summary>
	/// A move of the older Player that takes over its velocity until it ends.
	/// </summary>
	public interface IBlockingMoveState
	{
		void updateVelocity(int facingDirection, ref Vector3 velocity, float deltaTime);

		string getAnimationName();

		BlockingMoveState getType();

		bool hasEnded();

		void reset();

		bool hasGhost();

		bool isAvailble();

		void update(float deltaTime);
	}
}
