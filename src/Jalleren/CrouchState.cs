/*
 * Keeps the hero crouched on the ground. A crouch press selects this state, entry zeroes
 * horizontal speed, and the stick only turns the hero around. Each later crouch press flips
 * crouchToggle. While grounded the state lasts only as long as that toggle is true, and leaving
 * the ground ends it at once. LeaveState clears the toggle, so the next crouch starts from false.
 */
using Spine.Unity;
using UnityEngine;

namespace Jalleren
{
    public class CrouchState : HeroMoveState
    {

        bool crouchToggle = false;


        public override MovementState getMovementStateType()
        {
            return MovementState.Crouching;
        }

        public override void initValidActionStates()
        {

            base.initValidActionStates();

            heroValidActions.Add(ActionState.Shoot);
            heroValidActions.Add(ActionState.GrenadeThrow);
        }

        /// <summary>
        /// Grounded, the state ends when crouchToggle is false; airborne, it always ends.
        /// </summary>
        public override bool HasEnded()
        {
            bool result = false;

            if(controller.collisions.below){
                result = !crouchToggle;
            }else{
                result = true;
            }

            return result;

        }

        public override bool shouldChangeByInput(HeroMoveState heroState)
        {
            bool result = false;

            if (Input.GetButtonDown(playerInput.CrouchButton))
            {
                result = true;
            }

            return result;

        }



        /// <summary>
        /// Entry needs ground contact as well as a listed source state. Landing from AirMovement
        /// qualifies, but a crouch press in mid-air does not.
        /// </summary>
        public override bool canChangeToStateFrom(HeroMoveState heroStateFrom)
        {
            bool result = false;

            if (controller.collisions.below)
            {
                if (base.canChangeToStateFrom(heroStateFrom))
                {
                    result = true;
                }

            }

            return result;

        }

        public override void StateUpdate(float deltaTime)
        {

            base.StateUpdate(deltaTime);


            if (Input.GetButtonDown(playerInput.CrouchButton))
            {
                crouchToggle = !crouchToggle;
            }


            // Only the sign of input.x is used. No velocity is written here, so the hero turns
            // without walking.
            Vector2 input = new Vector2(Input.GetAxisRaw(playerInput.HorizontalAxis), Input.GetAxisRaw(playerInput.VerticalAxis));

            //Simple movement if acclau if need
            if (input.x > 0)
            {
                heroStats.facingDirection = 1;
            }
            else if (input.x < 0)
            {
                heroStats.facingDirection = -1;
            }

        }

        public override void EnterState()
        {

            base.EnterState();


            heroStats.velocity.x = 0;

        }

        public override void initFromMoveStates()
        {
            heroMovementStatesFrom.Add(MovementState.AirMovement);
            heroMovementStatesFrom.Add(MovementState.GroundMovement);
            heroMovementStatesFrom.Add(MovementState.Idle);
        }

        public override void LeaveState()
        {

            base.LeaveState();

            crouchToggle = false;
        }



    }
}
