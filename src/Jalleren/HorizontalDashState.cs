/*
 * Performs a horizontal dash, optionally charged first. A dash press with a mostly horizontal
 * stick selects it. Entry makes the hero invulnerable, sets the controller to ignore some layers
 * and starts the ghost trail. On the ground at level 2 or more the hero charges first; otherwise
 * the dash starts at once. Dash speed falls linearly from speed or chargedSpeed to endDashSpeed
 * over dashTime. LeaveState restores vulnerability, layers and ghosts and resets every timer and
 * flag.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Jalleren
{
    class HorizontalDashState : HeroMoveState
    {


        public SkeletonGhost skeletonGhost;
        public SkeletonGhost skeletonGhostCharged;

        public GameObject chargedEffect;


        public float slowMotion = .5f;
        private float exitSlowMotion;

        public float dashTime = .3f;
        public float timeToCharge = 1f;


        public float speed = 80f;
        public float chargedSpeed = 160f;

        public float blockXmovementAfterChargeTime = 0.15f;

        public float endDashSpeed = 24f;


 
        /// <summary>
        /// Time spent charging, compared with blockXmovementAfterChargeTime and timeToCharge.
        /// </summary>
        private float currentChargeTime;
        private float currentDashingTime;


        /// <summary>
        /// Set once charging reaches timeToCharge; it switches the dash to chargedSpeed and to the
        /// charged ghost trail.
        /// </summary>
        private bool chargedDash = false;
        /// <summary>
        /// charging and performDash mark the two phases; the charging phase always hands over to
        /// the dash phase.
        /// </summary>
        private bool charging = false;
        private bool performDash = false;

        public override MovementState getMovementStateType()
        {
            return MovementState.DashHorizontal;
        }


        /// <summary>
        /// Charging leaves currentDashingTime at 0, so the state ends only after the dash phase has
        /// run for dashTime, e.g. 0.3 s.
        /// </summary>
        public override bool HasEnded()
        {
            return currentDashingTime >= dashTime;
        }

 
        public override void EnterState()
        {

            base.EnterState();


            exitSlowMotion = Time.timeScale;

            // Charging happens only on the ground with the inherited level of at least 2;
            // otherwise the dash phase starts immediately.
            if (controller.collisions.below && level >= 2)
            {
                charging = true;
            }
            else
            {
                charging = false;
                performDash = true;
            }

            controller.ignorSomeLayers = true;

            heroStats.Vulnerable = false;

            skeletonGhost.ghostingEnabled = true;

        }

        public override bool shouldChangeByInput(HeroMoveState heroState)
        {
            bool result = false;

            if (Input.GetButtonDown(playerInput.DashButton))
            {
                Vector2 input = new Vector2(Input.GetAxisRaw(playerInput.HorizontalAxis), Input.GetAxisRaw(playerInput.VerticalAxis));


                //block dash if duck and down pressed
                float x = Mathf.Abs(input.x);
                float y = Mathf.Abs(input.y);

                // The stick must point under 45° from horizontal: atan(|y|/|x|) for (1, 0.5) is
                // about 26.6° and dashes, while (1, 1) gives 45° and does not. A neutral stick
                // dashes; straight up or down does not.
                if (x != 0)
                {
                    float ratio = y / x;

                    float atan = Mathf.Atan(ratio) * 180 / Mathf.PI;

                    if (atan >= 0 && atan < 45)
                    {
                        result = true;
                    }
                }
                else if (y == 0)
                {
                    result = true;
                }


               
            }

            return result;

        }

        public override bool canChangeToStateFrom(HeroMoveState heroStateFrom)
        {
            bool result = false;

            // Allowed only while this state has counted no air use, and only if the inherited
            // availability check also passes.
            if (usedInAirCount < 1)
            {
                if (base.canChangeToStateFrom(heroStateFrom))
                {
                    if (IsAvailble())
                    {
                        result = true;
                    }
                }
            }


            return result;

        }


        public override void initFromMoveStates()
        {
            heroMovementStatesFrom.Add(MovementState.AirMovement);
            heroMovementStatesFrom.Add(MovementState.GroundMovement);
            heroMovementStatesFrom.Add(MovementState.Idle);
            heroMovementStatesFrom.Add(MovementState.Crouching);
        }

        public override void StateUpdate(float deltaTime)
        {

            base.StateUpdate(deltaTime);


            // Going airborne during the dash counts as an air use. That blocks another dash until
            // a grounded, inactive update resets the count.
            if (!controller.collisions.below)
            {
                if (usedInAirCount == 0)
                {
                    usedInAirCount = 1;
                }

            }


            if (charging)
            {
                currentChargeTime += deltaTime;


                // Leaving the ground or releasing the button ends charging and starts the dash
                // with whatever charge was reached.
                if (!controller.collisions.below)
                {
                    performDash = true;
                    charging = false;
                }


                if (Input.GetButtonUp(playerInput.DashButton))
                {
                    performDash = true;
                    charging = false;
                }


                if (currentChargeTime >= timeToCharge)
                {

                    // chargedDash guards the effect so it spawns only once per charge.
                    if (!chargedDash)
                    {
                        chargedDash = true;

                        //Shoot out a bit to give impression of charge behind
                        Instantiate(chargedEffect, new Vector3((controller.colliderBox.transform.position.x + controller.colliderBox.offset.x), controller.colliderBox.transform.position.y + (controller.colliderBox.offset.y / 2)), controller.colliderBox.transform.rotation);
                    }
                }

                // After 0.15 s of charging, horizontal motion is held at zero; before that, the
                // hero can still slide.
                if (currentChargeTime >= blockXmovementAfterChargeTime)
                {
                    heroStats.velocity.x = 0;
                }

            }


            if (performDash)
            {
                if (!controller.collisions.onDescendingSlope)//Stop gravity if on the ground
                {
                    heroStats.velocity.y = 0;
                }

                float speedNow = 0;
                if (chargedDash)
                {
                    speedNow = chargedSpeed;
                    skeletonGhost.ghostingEnabled = false;
                    skeletonGhostCharged.ghostingEnabled = true;
                }
                else
                {
                    speedNow = speed;
                }

                // Linear falloff with speed 80, endDashSpeed 24 and dashTime 0.3: t=0 gives 80,
                // t=0.15 gives 52, and t near 0.3 approaches 24. A charged dash at 160 gives 92
                // halfway. The sign follows facing.
                heroStats.velocity.x = (endDashSpeed + (speedNow - endDashSpeed) * (1 - currentDashingTime / dashTime)) * heroStats.facingDirection;

                currentDashingTime += deltaTime;
            }



        }

        public override void LeaveState()
        {
            base.LeaveState();

            setBaseGravity();

            //reset values
            currentChargeTime = 0;
            currentDashingTime = 0;

            chargedDash = false;
            charging = false;
            performDash = false;

            // The hero exits carrying endDashSpeed in the facing direction, e.g. -24 when facing
            // left.
            heroStats.velocity.x = endDashSpeed * heroStats.facingDirection;


            skeletonGhost.ghostingEnabled = false;
            controller.ignorSomeLayers = false;
            skeletonGhostCharged.ghostingEnabled = false;



            heroStats.Vulnerable = true;
        }

        public override string getAnimationName()
        {

            // secondAnim plays while dashing and mainAnim while charging.
            if (performDash)
            {
                return base.secondAnim;
            }
            else
            {
                return base.mainAnim;
            }

        }

    }
}
