/*
 * Keeps the hero standing. Horizontal speed eases to zero over about 0.07 s, and each update sets
 * y to one frame of gravity to keep ground contact. The state ends as soon as nothing is below. It
 * can be entered from most movement states and allows interact, shoot and grenade actions.
 */
using Spine.Unity;
using UnityEngine;

namespace Jalleren
{
    public class IdleState : HeroMoveState
    {

        public float accelerationTime = .07f;
        float velocityXSmoothing = 0;
       

        public override MovementState getMovementStateType()
        {
            return MovementState.Idle;
        }

        public override bool HasEnded()
        {
            
            // Only losing the ground ends this state; walking, jumping or crouching start through
            // those states' own entry checks.
            return !controller.collisions.below;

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
            heroMovementStatesFrom.Add(MovementState.DanceForever);
        }

        public override void initValidActionStates()
        {

            base.initValidActionStates();


            heroValidActions.Add(ActionState.Interact);
            heroValidActions.Add(ActionState.Shoot);
            heroValidActions.Add(ActionState.GrenadeThrow);

        }

        public override void StateUpdate(float deltaTime)
        {

            base.StateUpdate(deltaTime);

            
            heroStats.velocity.x = Mathf.SmoothDamp(heroStats.velocity.x, 0, ref velocityXSmoothing, accelerationTime);
            setBaseGravity();
            
        }

        public override void EnterState()
        {

            base.EnterState();

        }
    }
}
