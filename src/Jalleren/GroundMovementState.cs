/*
 * Runs the hero along the ground. Any horizontal input selects this state when grounded, and
 * StateUpdate eases velocity.x toward stick × speed. Each update resets y to one frame of gravity
 * to keep ground contact. The state ends on leaving the ground, or once horizontal speed drops
 * under 0.9, which also snaps it to zero. Its source states are the base Idle entry plus
 * AirMovement.
 */
using Spine.Unity;
using System;
using UnityEngine;

namespace Jalleren
{
    public class GroundMovementState : HeroMoveState
    {
        public AudioClip walking;

        [Header("State elemnets")]
        public float accelerationTimeGrounded = .07f;
        float velocityXSmoothing = 0;
        public float maxMoveSpeed = 24;

        SoundManager sound = new SoundManager();


        public override MovementState getMovementStateType()
        {
            return MovementState.GroundMovement;
        }

        public override void initFromMoveStates()
        {
            // Keeps the base Idle entry; every other state shown here replaces the base list
            // instead.
            base.initFromMoveStates();
            heroMovementStatesFrom.Add(MovementState.AirMovement);

        }

        public override void initValidActionStates()
        {

            base.initValidActionStates();

            heroValidActions.Add(ActionState.Interact);
            heroValidActions.Add(ActionState.Shoot);
            heroValidActions.Add(ActionState.GrenadeThrow);
        }


        public override bool shouldChangeByInput(HeroMoveState heroState)
        {

            bool result = false;

            Vector2 input = new Vector2(Input.GetAxisRaw(playerInput.HorizontalAxis), Input.GetAxisRaw(playerInput.VerticalAxis));
            if (input.x != 0)
            {

                result = true;
            }

            return result;

        }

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

            Vector2 input = new Vector2(Input.GetAxisRaw(playerInput.HorizontalAxis), Input.GetAxisRaw(playerInput.HorizontalAxis));
            bool shooting = statesController.IsFiring();

            // While firing, the cap drops to the strafe walk speed, so the hero moves slower while
            // shooting.
            float maxSpeed = shooting ? strafeState.strafeWalkSpeed : maxMoveSpeed;

            float targetVelocityX = input.x * maxSpeed;


            // velocityXSmoothing keeps SmoothDamp's rate between frames. Facing below is set only
            // while not firing, so the hero keeps facing the same way while shooting.
            heroStats.velocity.x = Mathf.SmoothDamp(heroStats.velocity.x, targetVelocityX, ref velocityXSmoothing, accelerationTimeGrounded);
            if (input.x != 0 && !shooting)
            {
                if (heroStats.velocity.x > 0)
                {
                    heroStats.facingDirection = 1;
                }
                else if (heroStats.velocity.x < 0)
                {
                    heroStats.facingDirection = -1;
                }
            }

            setBaseGravity();


        }


        public override void EnterState()
        {

            base.EnterState();

            setBaseGravity();


        }


        /// <summary>
        /// Deciding to end also writes velocity. For example, velocity.x of 0.5 is set to 0 and the
        /// state ends, while 1.2 keeps the state running.
        /// </summary>
        public override bool HasEnded()
        {
            bool result = true;


            if (!controller.collisions.below)
            {
                result = true;
            }
            else
            {

                if (Math.Abs(heroStats.velocity.x) < .9)
                {
                    heroStats.velocity.x = 0;
                    result = true;
                }
                else
                {
                    result = false;
                }
            }


            return result;

        }


    }
}
