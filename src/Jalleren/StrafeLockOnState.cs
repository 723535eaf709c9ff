/*
 * Lets the player lock onto a target while a lock button is held. The next-target button cycles
 * the marker. Pressing lock switches the child marker to locked mode and sets Straffing, and
 * releasing it returns the marker to multi-target mode. Button names come from the
 * PlayerInputMaper on the same object.
 */
using UnityEngine;

namespace Jalleren
{
	public class StrafeLockOnState : MonoBehaviour
	{
		protected ILockOnMarker locMarker;
		protected PlayerInputMaper playerInput;

		public bool Straffing {
			get;
			set;
		}

		public float strafeWalkSpeed = 10;
		
		void Start ()
		{
			locMarker = GetComponentInChildren<ILockOnMarker> ();
			playerInput = GetComponent<PlayerInputMaper> ();
			Straffing = false;
			
		}
		
		public ILockable GetLocTarget ()
		{
			return locMarker.LocTarget;
		}
		
		void Update ()
		{
			if (Input.GetButtonDown (playerInput.LockNextTargetButton)) {
				locMarker.SelectNextMarker ();
			}
			if (Input.GetButtonDown (playerInput.LockTargetButton)) {
				Straffing = true;
				locMarker.ChangeMarkingMode (MarkerMode.MarkingLocked);
			}
			if (Input.GetButtonUp (playerInput.LockTargetButton)) {
				Straffing = false;
				locMarker.ChangeMarkingMode (MarkerMode.MarkingMulti);
			}
		}
	}
}
