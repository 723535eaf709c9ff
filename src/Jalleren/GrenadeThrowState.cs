using UnityEngine;

namespace Jalleren
{
	/// <summary>
	/// Throws one grenade from the spawn point on the grenade button, then ends.
	/// </summary>
	class GrenadeThrowState : HeroActionState
	{
		public GameObject grenade;

		public Transform spawnPoint;

		private bool thrown;

		public override ActionState getActionStateType()
		{
			return ActionState.GrenadeThrow;
		}

		public override bool shouldChangeByInput()
		{
			return Input.GetButtonDown(playerInput.GrenadeButton);
		}

		public override bool hasEnded()
		{
			return thrown;
		}

		public override void enterState()
		{
			base.enterState();
			thrown = false;
		}

		public override void update(float deltaTime)
		{
			base.update(deltaTime);
			if (!thrown)
			{
				GameObject thrownGrenade = Instantiate(grenade, spawnPoint.position, Quaternion.identity);
				// The grenade takes the hero's side and last movement velocity, as a bullet does.
				thrownGrenade.SendMessage("SetFacingDirection", heroStats.facingDirection);
				thrownGrenade.SendMessage("AddVelocity", (Vector2)controller.collisions.velocityOld);
				skeletonAnimation.state.SetAnimation(actionAnimTrackNumber, acitonAnim, false);
				thrown = true;
			}
		}
	}
}
