using System;
using UnityEngine;

namespace Jalleren
{
	/// <summary>
	/// Action state that fires bullets while the fire button is held, with random spread, and keeps
	/// the gun raised for a while after the last shot.
	/// </summary>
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
			// Ends only after the button is released and inertGuntTime seconds have passed since
			// the last shot, so short pauses between bursts keep the gun up.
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
			// Starts the shot timer short of timeToNextShoot by the blend delay (0.1 - 0.08 =
			// 0.02), so the first shot waits for the gun animation to blend in.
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
			float num = 0f;
			// Maps eight-way targeting to a bone angle in degrees. West variants reuse the east
			// angles because the graphics are mirrored by facingDirection.
			if (heroStats.taregtingDirection == TargetingDirection.N)
			{
				num = 90f;
			}
			if (heroStats.taregtingDirection == TargetingDirection.S)
			{
				num = -90f;
			}
			if (heroStats.taregtingDirection == TargetingDirection.E)
			{
				num = 0f;
			}
			if (heroStats.taregtingDirection == TargetingDirection.W)
			{
				num = 0f;
			}
			if (heroStats.taregtingDirection == TargetingDirection.NE)
			{
				num = 45f;
			}
			if (heroStats.taregtingDirection == TargetingDirection.NW)
			{
				num = 45f;
			}
			if (heroStats.taregtingDirection == TargetingDirection.SE)
			{
				num = -45f;
			}
			if (heroStats.taregtingDirection == TargetingDirection.SW)
			{
				num = -45f;
			}
			if (strafeState.Straffing)
			{
				ILockable locTarget = strafeState.GetLocTarget();
				if (locTarget != null)
				{
					Vector2 vector = aimPivotBone.transform.position;
					Vector2 targetPostion = locTarget.GetTargetPostion();
					if (targetPostion.x >= vector.x)
					{
						heroStats.facingDirection = 1f;
					}
					else
					{
						heroStats.facingDirection = -1f;
					}
					Vector3 vector2 = targetPostion - vector;
					// Mirror x onto the facing side so the angle is in the unflipped bone's frame.
					// 57.29578 converts radians to degrees.
					vector2.x *= heroStats.facingDirection;
					float num2 = Mathf.Atan2(vector2.y, vector2.x) * 57.29578f;
					float num3 = (heroStats.facingDirection != -1f) ? 0f : 0f;
					Quaternion rotation = Quaternion.AngleAxis(num2 - num3, Vector3.forward);
					aimPivotBone.transform.localRotation = Quaternion.RotateTowards(aimPivotBone.transform.localRotation, rotation, gunRotatAimSpeed * 4f * Time.deltaTime);
				}
			}
			else
			{
				aimPivotBone.transform.localRotation = Quaternion.RotateTowards(aimPivotBone.transform.localRotation, Quaternion.AngleAxis(num, Vector3.forward), gunRotatAimSpeed * Time.deltaTime);
			}
			// A change of aim direction pushes the next shot back by the blend delay so the gun
			// can rotate before firing.
			if (lastAngle != num)
			{
				lastTimeShoot -= firingDelayForBlneding;
				lastAngle = num;
			}
			if (firing)
			{
				if (lastTimeShoot >= timeToNextShoot)
				{
					// Subtract instead of zeroing so leftover time carries over and the fire rate
					// holds at any frame rate.
					lastTimeShoot -= timeToNextShoot;
					Quaternion quaternion = aimPivotBone.transform.localRotation;
					// When facing left the local rotation is mirrored. Invert it and turn 180° to
					// get the bullet's world-facing rotation.
					if (heroStats.facingDirection == -1f)
					{
						quaternion = (Quaternion.Inverse(quaternion) * Quaternion.Euler(0f, 0f, 180f));
					}
					float angle = UnityEngine.Random.Range(-recoilAngelOffset, recoilAngelOffset);
					quaternion *= Quaternion.Euler(0f, 0f, angle);
					float num4 = UnityEngine.Random.Range(-recoilOffset, recoilOffset);
					float num5 = UnityEngine.Random.Range(-recoilOffset, recoilOffset);
					Vector3 vector3 = new Vector3(num4, num5, 0f);
					GameObject gameObject = UnityEngine.Object.Instantiate(bullet, spawnPoint.position + vector3, quaternion) as GameObject;
					// The bullet inherits the hero's last movement velocity.
					gameObject.SendMessage("AddVelocity", (Vector2)controller.collisions.velocityOld);
					currentInertGunTime = 0f;
					skeletonAnimation.state.SetAnimation(actionAnimTrackNumber, acitonAnim, false);
				}
				lastTimeShoot += Time.deltaTime;
			}
		}
	}
}
