/*
 * Action states get their skeleton and tracks from the level builder and their sibling components
 * in Start. Subclasses override the type, input, end and update hooks, while enter and leave here
 * only set active.
 */
using UnityEngine;

namespace Jalleren
{
	/// <summary>
	/// Base of the action states; on its own it serves as the None action.
	/// </summary>
	public class HeroActionState : MonoBehaviour
	{
		[Header("References")]
		public SkeletonAnimation skeletonAnimation;

		[Header("Animations")]
		[SpineAnimation("", "skeletonAnimation")]
		public string gunAnim;
		public int gunTrackNumber;
		[SpineAnimation("", "skeletonAnimation")]
		public string acitonAnim;
		public int actionAnimTrackNumber;

		protected Controller2D controller;
		protected HeroStats heroStats;
		protected PlayerInputMaper playerInput;
		protected StrafeLockOnState strafeState;

		protected bool active;

		/// <summary>
		/// Each lookup is on the hero's own object, and each stays null if that component is
		/// missing or Start has not run yet.
		/// </summary>
		private void Start()
		{
			controller = GetComponent<Controller2D>();
			heroStats = GetComponent<HeroStats>();
			playerInput = GetComponent<PlayerInputMaper>();
			strafeState = GetComponent<StrafeLockOnState>();
		}

		public virtual ActionState getActionStateType()
		{
			return ActionState.None;
		}

		public virtual bool shouldChangeByInput()
		{
			return false;
		}

		/// <summary>
		/// Returns true, so any action may follow any other unless a subclass narrows it.
		/// </summary>
		public virtual bool canChangeToStateFrom(HeroActionState heroActionStateFrom)
		{
			return true;
		}

		public virtual bool hasEnded()
		{
			return false;
		}

		public virtual void enterState()
		{
			active = true;
		}

		public virtual void leaveState()
		{
			active = false;
		}

		public virtual void update(float deltaTime)
		{
		}
	}
}
