/*
 * Shooting action. While fire is held, it spawns bullets at a fixed interval with random spread in
 * position and angle. It rotates the aim bone toward one of eight direction angles or, when
 * strafing with a lock target, toward that target. It ends once fire is released and inertGuntTime
 * has passed since the last shot.
 */
using System;
using UnityEngine;

namespace Jalleren
{
	class ShootingState : HeroActionState
	{
		public SkeletonUtilityBone aimPivotBone;

		public GameObject bullet;

		public Transform spawnPoint;

		public float recoilOffset = 0.6f;

		public float recoilAngelOffset = 2f;

		public float timeToNextShoot = 0.1f;

		public float inertGuntTime = 1.5f;

		public float gunRotatAimSpeed = 500f;

		[HideInInspector]
		public bool firing = true;

		private float lastTimeShoot;

		private float firingDelayForBlneding = 0.08f;

		private float lastAngle;

		private float currentInertGunTime;

		public override ActionState getActionStateType()
		{
			return ActionState.Shoot;
		}

		public override bool shouldChangeByInput()
		{
			return Input.GetButtonDown(playerInput.FireButton) || Input.GetButton(playerInput.FireButton);
		}

		public override bool hasEnded()
		{
			// currentInertGunTime resets on every shot, so with the defaults the state ends 1.5 s
			// after the last bullet once fire is released.
			return active && !firing && currentInertGunTime >= inertGuntTime;
		}

		public override void leaveState()
		{
			base.leaveState();
			lastTimeShoot = 0f;
			currentInertGunTime = 0f;
			lastAngle = -1f;
			firing = false;
		}

		public override void enterState()
		{
			base.enterState();
			skeletonAnimation.state.SetAnimation(gunTrackNumber, gunAnim, true);
			// Primes the timer so the first bullet comes firingDelayForBlneding after entry: it
			// starts at 0.1 - 0.08 = 0.02 and needs 0.08 s more to reach 0.1.
			lastTimeShoot = timeToNextShoot - firingDelayForBlneding;
			firing = true;
		}

		public override void update(float deltaTime)
		{
			base.update(deltaTime);
			if (Input.GetButton(playerInput.FireButton))
			{
				firing = true;
			}
			else
			{
				firing = false;
			}
			currentInertGunTime += deltaTime;
			float aimAngle = 0f;
			// Paired directions share one angle, since the bone's local frame is treated as
			// unflipped, matching the x mirroring in the strafing branch.
			if (heroStats.taregtingDirection == TargetingDirection.N)
			{
				aimAngle = 90f;
			}
			if (heroStats.taregtingDirection == TargetingDirection.S)
			{
				aimAngle = -90f;
			}
			if (heroStats.taregtingDirection == TargetingDirection.E)
			{
				aimAngle = 0f;
			}
			if (heroStats.taregtingDirection == TargetingDirection.W)
			{
				aimAngle = 0f;
			}
			if (heroStats.taregtingDirection == TargetingDirection.NE)
			{
				aimAngle = 45f;
			}
			if (heroStats.taregtingDirection == TargetingDirection.NW)
			{
				aimAngle = 45f;
			}
			if (heroStats.taregtingDirection == TargetingDirection.SE)
			{
				aimAngle = -45f;
			}
			if (heroStats.taregtingDirection == TargetingDirection.SW)
			{
				aimAngle = -45f;
			}
			if (strafeState.Straffing)
			{
				ILockable locTarget = strafeState.GetLocTarget();
				if (locTarget != null)
				{
					Vector2 pivotPosition = aimPivotBone.transform.position;
					Vector2 targetPostion = locTarget.GetTargetPostion();
					if (targetPostion.x >= pivotPosition.x)
					{
						heroStats.facingDirection = 1f;
					}
					else
					{
						heroStats.facingDirection = -1f;
					}
					Vector3 toTarget = targetPostion - pivotPosition;
					// Mirror x onto the facing side so the angle is in the unflipped bone's frame.
					toTarget.x *= heroStats.facingDirection;
					float targetAngle = Mathf.Atan2(toTarget.y, toTarget.x) * Mathf.Rad2Deg;
					Quaternion rotation = Quaternion.AngleAxis(targetAngle, Vector3.forward);
					// Lock-on aiming turns four times faster than normal aiming.
					aimPivotBone.transform.localRotation = Quaternion.RotateTowards(aimPivotBone.transform.localRotation, rotation, gunRotatAimSpeed * 4f * Time.deltaTime);
				}
			}
			else
			{
				aimPivotBone.transform.localRotation = Quaternion.RotateTowards(aimPivotBone.transform.localRotation, Quaternion.AngleAxis(aimAngle, Vector3.forward), gunRotatAimSpeed * Time.deltaTime);
			}
			if (lastAngle != aimAngle)
			{
				// Each change of aim angle pushes the next shot back by firingDelayForBlneding.
				// After leaveState sets lastAngle to -1, which no direction angle equals, re-entry
				// always takes this delay.
				lastTimeShoot -= firingDelayForBlneding;
				lastAngle = aimAngle;
			}
			if (firing)
			{
				// Subtracting the interval keeps any leftover time, but at most one bullet spawns
				// per update.
				if (lastTimeShoot >= timeToNextShoot)
				{
					lastTimeShoot -= timeToNextShoot;
					Quaternion bulletRotation = aimPivotBone.transform.localRotation;
					if (heroStats.facingDirection == -1f)
					{
						// Turns the mirrored local angle into a world angle. For example, local 45
						// becomes -45 and then 135 after the 180-degree turn, pointing up-left.
						bulletRotation = Quaternion.Inverse(bulletRotation) * Quaternion.Euler(0f, 0f, 180f);
					}
					float angle = UnityEngine.Random.Range(-recoilAngelOffset, recoilAngelOffset);
					bulletRotation *= Quaternion.Euler(0f, 0f, angle);
					Vector3 recoil = new Vector3(UnityEngine.Random.Range(-recoilOffset, recoilOffset), UnityEngine.Random.Range(-recoilOffset, recoilOffset), 0f);
					GameObject newBullet = Instantiate(bullet, spawnPoint.position + recoil, bulletRotation);
					newBullet.SendMessage("AddVelocity", (Vector2)controller.collisions.velocityOld);
					currentInertGunTime = 0f;
					skeletonAnimation.state.SetAnimation(actionAnimTrackNumber, acitonAnim, false);
				}
				// The timer advances only while firing, so releasing fire pauses it.
				lastTimeShoot += Time.deltaTime;
			}
		}
	}
}
