/*
 * Pins the hero in place on the ground while the hold-target button is held. Pressing the button
 * selects this state from a grounded, listed source, entry zeroes horizontal speed, and the stick
 * only turns the hero. Releasing the button or losing ground ends the state. Shooting and grenade
 * throwing stay allowed.
 */
using UnityEngine;

namespace Jalleren
{
    class HoldTargetState : HeroMoveState
    {


        public override MovementState getMovementStateType()
        {
            return MovementState.HoldTarget;
        }

       
        public override void initFromMoveStates()
        {
            heroMovementStatesFrom.Add(MovementState.AirMovement);
            heroMovementStatesFrom.Add(MovementState.GroundMovement);
            heroMovementStatesFrom.Add(MovementState.Idle);
        }

        public override void initValidActionStates()
        {

            base.initValidActionStates();

            heroValidActions.Add(ActionState.Shoot);
            heroValidActions.Add(ActionState.GrenadeThrow);
        }

        public override bool HasEnded()
        {

            bool result = false;

            
            // Airborne, the state ends at once. Grounded, it ends only when GetButtonUp reports
            // the release, which is true on that single frame.
            if (!controller.collisions.below){
                result = true;
            }else{
                result = Input.GetButtonUp(playerInput.HoldTaregtButton);
            }
            

            return result;

        }

        public override bool shouldChangeByInput(HeroMoveState heroState)
        {

            bool result = false;

            if (Input.GetButtonDown(playerInput.HoldTaregtButton))
            {
                result = true;
            }

            return result;

        }

        public override bool canChangeToStateFrom(HeroMoveState heroStateFrom)
        {
            bool result = false;

            // Requires ground contact in addition to the source list, so the state cannot start
            // mid-jump.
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


            // No velocity is written here; the stick only changes which way the hero faces.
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
    }
}
