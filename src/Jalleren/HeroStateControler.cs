/*
 * Runs the hero's movement and action state machines. Start indexes the inspector lists by state
 * type and begins in Idle and IdleAction, which must exist because UpdateStates calls the current
 * states without null checks. Each frame, UpdateStates forces Dead on death and tries input-driven
 * changes in list order. When the current state has ended, it falls back to a state chosen from
 * conditions, and it does the same for actions. It then updates the current states and ticks every
 * move state's inactive update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Jalleren
{
	[Serializable]
	public class HeroStateControler : MonoBehaviour
	{
		[Header("References")]
		public SkeletonAnimation skeletonAnimation;

		[Header("Move states")]
		public List<HeroMoveState> heroMovementStates = new List<HeroMoveState>();

		[Header("Action states")]
		public List<HeroActionState> heroActionStates = new List<HeroActionState>();

		[HideInInspector]
		public HeroMoveState currentMovementState;

		[HideInInspector]
		public HeroActionState currentActionState;

		private Controller2D controller;

		private HeroStats heroStats;

		public Dictionary<MovementState, HeroMoveState> heroMovementStatesDic = new Dictionary<MovementState, HeroMoveState>();

		public Dictionary<ActionState, HeroActionState> heroActionStatesDic = new Dictionary<ActionState, HeroActionState>();

		private void Start()
		{
			controller = GetComponent<Controller2D>();
			heroStats = GetComponent<HeroStats>();
			foreach (HeroMoveState heroMovementState in heroMovementStates)
			{
				// Dictionary.Add throws if two entries report the same type, so each type may
				// appear only once.
				heroMovementStatesDic.Add(heroMovementState.getMovementStateType(), heroMovementState);
			}
			foreach (HeroActionState heroActionState in heroActionStates)
			{
				heroActionStatesDic.Add(heroActionState.getActionStateType(), heroActionState);
			}
			heroMovementStatesDic.TryGetValue(MovementState.Idle, out currentMovementState);
			heroActionStatesDic.TryGetValue(ActionState.IdleAction, out currentActionState);
		}

		public void Upgrade(MovementState type)
		{
			HeroMoveState value = null;
			heroMovementStatesDic.TryGetValue(type, out value);
			if (value != null)
			{
				value.level++;
			}
		}

		public void UpdateStates()
		{
			if (heroStats.IsHeroDead())
			{
				HeroMoveState value;
				heroMovementStatesDic.TryGetValue(MovementState.Dead, out value);
				// Runs every frame while dead. The same-type check in ChangeToMovementState turns
				// the repeats into no-ops.
				ChangeToMovementState(value, true);
				HeroActionState noneActionState;
				heroActionStatesDic.TryGetValue(ActionState.None, out noneActionState);
				ChangeToActionState(noneActionState);
			}
			// Input-driven changes take priority. The condition fallback applies only when no
			// input change happened and the current state has ended.
			if (!ChangeStateByInput() && currentMovementState.HasEnded())
			{
				FindNewStateByHeroCondidtions();
			}
			if (currentActionState.hasEnded())
			{
				HeroActionState noneActionState;
				heroActionStatesDic.TryGetValue(ActionState.None, out noneActionState);
				ChangeToActionState(noneActionState);
			}
			if (!ChangeActionStateByInput())
			{
				FindNewActionStateByHeroCondidtions();
			}
			if (currentMovementState != null)
			{
				currentMovementState.StateUpdate(Time.deltaTime);
				currentMovementState.updateTargetingDirection();
			}
			// Covers the whole list, so the current state also gets StateUpdateInactive every
			// frame.
			foreach (HeroMoveState heroMovementState in heroMovementStates)
			{
				heroMovementState.StateUpdateInactive(Time.deltaTime);
			}
			if (currentActionState != null)
			{
				currentActionState.update(Time.deltaTime);
			}
		}

		private bool ChangeActionStateByInput()
		{
			foreach (HeroActionState heroActionState in heroActionStates)
			{
				if (heroActionState != currentActionState && heroActionState.shouldChangeByInput())
				{
					if (ChangeToActionState(heroActionState))
					{
						return true;
					}
				}
			}
			return false;
		}

		private bool ChangeStateByInput()
		{
			foreach (HeroMoveState heroMovementState in heroMovementStates)
			{
				// List order sets the priority: the first state that wants the change and passes
				// ChangeToMovementState is taken.
				if (heroMovementState != currentMovementState && heroMovementState.shouldChangeByInput(currentMovementState))
				{
					if (ChangeToMovementState(heroMovementState))
					{
						return true;
					}
				}
			}
			return false;
		}

		private void FindNewActionStateByHeroCondidtions()
		{
			// Tries input a second time, then falls back to IdleAction once the current action has
			// ended or is None.
			if (!ChangeActionStateByInput() && (currentActionState.hasEnded() || currentActionState.getActionStateType() == ActionState.None))
			{
				HeroActionState value;
				heroActionStatesDic.TryGetValue(ActionState.IdleAction, out value);
				if (value != null)
				{
					ChangeToActionState(value);
				}
			}
		}

		private void FindNewStateByHeroCondidtions()
		{
			HeroMoveState value = null;
			// Grounded with velocity.x at 0 gives Idle, grounded and moving gives GroundMovement,
			// and airborne gives AirMovement whatever the speed. ignoreTypes skips the transition
			// rule.
			if (controller.collisions.below)
			{
				if (heroStats.velocity.x != 0f)
				{
					heroMovementStatesDic.TryGetValue(MovementState.GroundMovement, out value);
				}
				else
				{
					heroMovementStatesDic.TryGetValue(MovementState.Idle, out value);
				}
			}
			else
			{
				heroMovementStatesDic.TryGetValue(MovementState.AirMovement, out value);
			}
			if (value != null)
			{
				ChangeToMovementState(value, true);
			}
		}

		private bool ChangeToActionState(HeroActionState heroActionState)
		{
			// Requires the movement state to allow the action and the action to accept the current
			// one. Unlike movement changes, there is no same-type check here.
			if (heroActionState != null && currentMovementState.canPerformAction(heroActionState) && heroActionState.canChangeToStateFrom(currentActionState))
			{
				Debug.Log("Change action state From " + currentActionState.getActionStateType() + " to " + heroActionState.getActionStateType());
				currentActionState.leaveState();
				currentActionState = heroActionState;
				currentActionState.enterState();
				return true;
			}
			return false;
		}

		private bool ChangeToMovementState(HeroMoveState newHeroState, bool ignoreTypes = false)
		{
			// ignoreTypes bypasses only canChangeToStateFrom; the target must still differ in type
			// and be available. A null target, as from a failed lookup, changes nothing.
			if (newHeroState != null && (newHeroState.canChangeToStateFrom(currentMovementState) || ignoreTypes))
			{
				if (newHeroState.getMovementStateType() != currentMovementState.getMovementStateType() && newHeroState.IsAvailble())
				{
					Debug.Log("Change state From " + currentMovementState.getMovementStateType() + " to " + newHeroState.getMovementStateType());
					// LeaveState runs on the old state before the switch, and EnterState runs on
					// the new one after it.
					currentMovementState.LeaveState();
					currentMovementState = newHeroState;
					currentMovementState.EnterState();
					return true;
				}
			}
			return false;
		}

		public HeroMoveState GetCurrentHeroMoveState()
		{
			return currentMovementState;
		}

		internal void ForceChangeStateToo(MovementState moveState)
		{
			if (currentMovementState.getMovementStateType() != moveState)
			{
				HeroMoveState value;
				heroMovementStatesDic.TryGetValue(moveState, out value);
				// The change is not forced, so the current state's transition rules can refuse it.
				// An unknown type looks up null and does nothing.
				ChangeToMovementState(value, false);
			}
		}

		internal void ForcePushBack()
		{
			if (currentMovementState.getMovementStateType() != MovementState.PushBack)
			{
				HeroMoveState value;
				heroMovementStatesDic.TryGetValue(MovementState.PushBack, out value);
				ChangeToMovementState(value, false);
			}
		}

		public bool IsFiring()
		{
			if (currentActionState.getActionStateType() == ActionState.Shoot)
			{
				// Assumes the action state reporting Shoot is a ShootingState. Any other type
				// would make this cast throw.
				ShootingState shootingState = (ShootingState)currentActionState;
				return shootingState.firing;
			}
			return false;
		}
	}
}
