/*
 * Knocks the hero back for a fixed time. Entry makes the hero invulnerable and launches them up
 * and opposite their facing. Each update then eases x toward a tiny drift in the facing direction
 * and adds gravity while airborne. The state ends once the inherited currentActiveTime reaches
 * pushBackTime. LeaveState restores vulnerability and zeroes x if grounded.
 */
using UnityEngine;

namespace Jalleren
{
    class PushBackState : HeroMoveState
    {


        public float pushBackTime = .3f;
        public float smothTimeX = .3f;        
        float velocityXSmoothing = 0;

        public float startVelocityX = 25f;
        public float startVelocityY = 50f;

        public override MovementState getMovementStateType()
        {
            return MovementState.PushBack;
        }


        public override bool HasEnded()
        {

            bool result = false;

            if (currentActiveTime >= pushBackTime)
            {
                result = true;
            }

            return result;

        }

        public override void initFromMoveStates()
        {

            heroMovementStatesFrom.Add(MovementState.Idle);
            heroMovementStatesFrom.Add(MovementState.AirMovement);
            heroMovementStatesFrom.Add(MovementState.GroundMovement);
            heroMovementStatesFrom.Add(MovementState.Crouching);
            heroMovementStatesFrom.Add(MovementState.DashHorizontal);
            heroMovementStatesFrom.Add(MovementState.DashVertical);
            heroMovementStatesFrom.Add(MovementState.HoldTarget);
        }

        public override void StateUpdate(float deltaTime)
        {

            base.StateUpdate(deltaTime);

            // The target is 0.1 × facing, e.g. -0.1 when facing left, reached with SmoothDamp over
            // smothTimeX.
            float targetVelocityX = heroStats.facingDirection*0.1f;



            heroStats.velocity.x = Mathf.SmoothDamp(heroStats.velocity.x, targetVelocityX, ref velocityXSmoothing, smothTimeX);

            if(!controller.collisions.below){
                addBaseGravity();
            }

        }

        public override void LeaveState()
        {
            base.LeaveState();

            heroStats.Vulnerable = true;
            // Airborne exit leaves a 0.1 drift in the facing direction; grounded exit resets
            // gravity and stops x.
            heroStats.velocity.x = heroStats.facingDirection*0.1f;

            if(controller.collisions.below){
                setBaseGravity();
                heroStats.velocity.x = 0f;
            }
        }

        public override void EnterState()
        {

            base.EnterState();

            heroStats.Vulnerable = false;

            int directionMod = -1;
            // directionMod reverses the push: facing right with startVelocityX 25 gives -25, so
            // the hero flies away from where they face, with 50 upward.
            heroStats.velocity.x = startVelocityX * heroStats.facingDirection * directionMod;
            heroStats.velocity.y = startVelocityY;
        }
    }
}
