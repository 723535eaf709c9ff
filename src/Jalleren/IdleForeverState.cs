/*
 * Holds the hero idle indefinitely, since HasEnded always returns false. Horizontal speed eases to
 * zero over about 0.07 s. Each update resets y to one frame of gravity instead of letting it
 * accumulate. The state can be entered from most movement states, including DanceForever, and
 * permits only the base idle actions.
 */
using UnityEngine;

namespace Jalleren
{
    class IdleForeverState : HeroMoveState
    {

        public float accelerationTime = .07f;
        float velocityXSmoothing = 0;
        

        public override MovementState getMovementStateType()
        {
            return MovementState.IdleForever;
        }


        public override bool HasEnded()
        {

            return false;

        }

        public override void initFromMoveStates()
        {

            heroMovementStatesFrom.Add(MovementState.AirMovement);
            heroMovementStatesFrom.Add(MovementState.GroundMovement);
            heroMovementStatesFrom.Add(MovementState.Crouching);
            heroMovementStatesFrom.Add(MovementState.DashHorizontal);
            heroMovementStatesFrom.Add(MovementState.DashVertical);
            heroMovementStatesFrom.Add(MovementState.PushBack);
            heroMovementStatesFrom.Add(MovementState.DanceForever);

        }

        public override void initValidActionStates()
        {

            base.initValidActionStates();



        }

        public override void StateUpdate(float deltaTime)
        {

            base.StateUpdate(deltaTime);


            // velocityXSmoothing keeps SmoothDamp's rate between frames, so the slowdown stays
            // continuous.
            heroStats.velocity.x = Mathf.SmoothDamp(heroStats.velocity.x, 0, ref velocityXSmoothing, accelerationTime);
            
            setBaseGravity();

        }

        public override void EnterState()
        {

            base.EnterState();



            
        }
    }
}
