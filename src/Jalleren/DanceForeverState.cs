/*
 * Holds the hero in a dance state that never asks to end, because HasEnded always returns false.
 * Horizontal speed eases to zero over about 0.07 s, and gravity is applied twice per frame while
 * airborne. It can be entered from most movement states, including IdleForever, and permits only
 * the base idle actions.
 */
using UnityEngine;

namespace Jalleren
{
    class DanceForeverState : HeroMoveState
    {

        public float accelerationTime = .07f;
        float velocityXSmoothing = 0;
        

        public override MovementState getMovementStateType()
        {
            return MovementState.DanceForever;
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
            heroMovementStatesFrom.Add(MovementState.IdleForever);
            heroMovementStatesFrom.Add(MovementState.Idle);

        }

        public override void initValidActionStates()
        {

            base.initValidActionStates();



        }

        public override void StateUpdate(float deltaTime)
        {

            base.StateUpdate(deltaTime);


            // velocityXSmoothing carries SmoothDamp's current rate between frames, so it must
            // persist across updates.
            heroStats.velocity.x = Mathf.SmoothDamp(heroStats.velocity.x, 0, ref velocityXSmoothing, accelerationTime);


            // The two addBaseGravity calls double the fall acceleration: -40 × dt instead of -20 ×
            // dt per frame with default gravity. On the ground, y is reset to one frame of
            // gravity.
            if (!controller.collisions.below){
                addBaseGravity();
                addBaseGravity();
            }else{
                setBaseGravity();
            }


        }

        public override void EnterState()
        {

            base.EnterState();



            
        }
    }
}
