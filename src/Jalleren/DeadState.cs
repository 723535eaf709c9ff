/*
 * Plays the death sequence. On entry it starts secondAnim once on track 10, and on the first frame
 * with ground below it plays mainAnim once on track 0. Meanwhile horizontal speed eases to zero
 * and gravity pulls the hero down until landing. HasEnded always returns false and
 * getAnimationName returns null, so animation comes only from these direct skeleton calls.
 */
using UnityEngine;

namespace Jalleren
{
    class DeadState : HeroMoveState
    {

        public float accelerationTime = .07f;
        float velocityXSmoothing = 0;
        /// <summary>
        /// Guards the landing animation so it starts once rather than on every grounded frame.
        /// </summary>
        bool animationSet = false;

        public override MovementState getMovementStateType()
        {
            return MovementState.Dead;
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
        }

        public override void initValidActionStates()
        {

            base.initValidActionStates();
        }

        public override void StateUpdate(float deltaTime)
        {

            base.StateUpdate(deltaTime);


            // Grounded, y is reset to one frame of gravity; airborne, gravity accumulates, so the
            // body falls until it lands.
            if (controller.collisions.below)
            {

                setBaseGravity();
            }
            else
            {
                addBaseGravity();
            }

            heroStats.velocity.x = Mathf.SmoothDamp(heroStats.velocity.x, 0, ref velocityXSmoothing, accelerationTime);

            if (controller.collisions.below && !animationSet)
            {
                animationSet = true;
                skeletonAnimation.state.SetAnimation(0, mainAnim, false);
                Debug.Log("AAA");
            }

        }

        public override void EnterState()
        {

            base.EnterState();

            
            // The death start animation plays on its own track, 10, separate from track 0, which
            // the landing animation uses.
            int deadTrackId = 10;
            skeletonAnimation.state.SetAnimation(deadTrackId, secondAnim, false);


        }

        public override string getAnimationName()
        {
            return null;
        }
    }
}
