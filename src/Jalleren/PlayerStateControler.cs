/*
 * Tracks the player's movement state and the one before it, the targeting direction, damage and
 * action state, and which blocking move state is active. Three blocking states are built in reset
 * and stored by enum key. changeBlockingMoveSate makes one of them current only if it reports
 * itself available, and passing None clears it. updateAllBlockingStates ticks every stored
 * blocking state, not only the current one, so each one's own timing keeps running while it is
 * inactive.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Jalleren
{
    public class PlayerStateControler
    {
        // current state
        private MovementState currentMovementState;
        /// <summary>
        /// Holds the state that the last accepted movement change replaced, so callers can compare
        /// with where the player came from.
        /// </summary>
        private MovementState lastMovementState;
		private IBlockingMoveState currentBlockingState;
        public TargetingDirection currentTargetingDirection;
        private PlayerDamageState currentDamageState;
        private PlayerActionState currentActionState;

        //time of current state in seconds
        private float timeOfCurrentMovementState;
        private float timeOfCurrentDamageState;
        private float timeOfCurrentActionState;

		//available blocking states
		private Dictionary<BlockingMoveState, IBlockingMoveState> availableBlocikngStates = new Dictionary<BlockingMoveState, IBlockingMoveState>();

        public PlayerStateControler ()
        {
            reset ();
        }

		public IBlockingMoveState getCurrentBlockingMoveState(){
			return currentBlockingState;
		}

        public MovementState getCurrentMoveState ()
        {
            return currentMovementState;
        }

        public MovementState getLastMoveState(){
            return lastMovementState;
        }
		
        //resets state conrolle.. note that on start it will assign states like dash or crouch that would 
        //and probably should be assigned somewhere else   (bad coupling)
        public void reset ()
        {
            currentMovementState = MovementState.Idle;
            lastMovementState = MovementState.Idle;
            currentTargetingDirection = TargetingDirection.E;
            currentDamageState = PlayerDamageState.Normal;
			currentActionState = PlayerActionState.None;
			// Clearing first stops Add from throwing on duplicate keys when reset runs again after
			// construction.
			availableBlocikngStates.Clear();
			availableBlocikngStates.Add(BlockingMoveState.Crouching, new CrouchingBms());
			availableBlocikngStates.Add(BlockingMoveState.DashVertical, new DashVerticalBms());
			availableBlocikngStates.Add(BlockingMoveState.DashHorizontal, new DashHorizontalBms());


            timeOfCurrentMovementState = 0;
            timeOfCurrentDamageState = 0;
            timeOfCurrentActionState = 0;
        }

        public void changeMovementSate (MovementState stateTo)
        {
            if (canChangeMovementState ()) {
                // The old state is saved before it is overwritten, so after a change from Idle to
                // Run, getLastMoveState returns Idle.
                lastMovementState = currentMovementState;
                currentMovementState = stateTo;
                timeOfCurrentMovementState = 0;
            }
        }

		public void changeBlockingMoveSate(BlockingMoveState stateTo)
		{
			// None resets the active state object before dropping it, so that object starts fresh
			// the next time it is chosen.
			if (stateTo == BlockingMoveState.None) {
				currentBlockingState.reset();
				currentBlockingState = null;
				return;
			}
			// no mather what got assigned, reset
			IBlockingMoveState newBlockingMoveState;
			if(availableBlocikngStates.TryGetValue(stateTo, out newBlockingMoveState)){
				// A state that is not ready leaves the current blocking state unchanged and only
				// logs.
				if(newBlockingMoveState.isAvailble()){
					newBlockingMoveState.reset();
					currentBlockingState = newBlockingMoveState;
					Debug.Log("Changed blocking state to " + stateTo);
                }
                else {
                    Debug.Log("Can't change blocking state to " + stateTo + " not ready");
                }
			}
			else {
                Debug.Log("Can't change blocking state to " + stateTo + " not available");
			}
			
		}

        public bool canChangeMovementState ()
        {
            // Returns true unconditionally, so every changeMovementSate call takes effect.
            return true;
        }

        public bool canShoot ()
        {
            // Only the Hurt damage state blocks shooting.
            if (currentDamageState == PlayerDamageState.Hurt) {
                return false;
            }
            return true;
        }

		public bool hasBlockingState(){
			if (currentBlockingState == null) {
				return false;
			}
			return true;
		}

		public void updateAllBlockingStates(float deltaTime){
			// Ticks every stored state, whether or not it is current.
			foreach(IBlockingMoveState state in availableBlocikngStates.Values) {
				state.update(deltaTime);
			}
		}
    }
}
