/*
 * Drives the hero while airborne. Each frame it steers horizontal speed from the stick, applies
 * gravity, and handles extra jumps, short hops and ceiling hits by writing to the shared HeroStats
 * velocity. A jump press selects this state through shouldChangeByInput. Inside StateUpdate, each
 * press adds upward speed while jumps remain and spawns a ground or air effect under the collider.
 * The state ends on landing, and LeaveState resets gravity and caps the fall speed. Jump counting
 * uses the inherited usedInAirCount, which HeroMoveState raises on airborne entry and clears while
 * this state is inactive and grounded.
 */
using Spine.Unity;
using UnityEngine;


namespace Jalleren
{
    public class AirMovementState : HeroMoveState
    {

        public GameObject groundJumpPrefab;
        public GameObject airJumpPrefab;
        public AudioClip jump;


        [Header("State elemnets")]
        public float accelerationTimeAirborne = .3f;
        float velocityXSmoothing = 0;
        public float maxMoveSpeed = 24;
        public float jumpVelocity = 10;
        public float timeToJumpApex = .5f;
        public int maxJumpsNumber = 2;

        /// <summary>
        /// Set by a ceiling hit or by an early jump release. While it is set, upward speed is bled
        /// off, and it clears once the hero stops rising.
        /// </summary>
        private bool jumpInterrupt = false;
        /// <summary>
        /// Game time until which releasing jump still cuts the jump short. For example, a jump at
        /// 3.0 s with timeToJumpApex 0.5 can be cut until 3.5 s.
        /// </summary>
        private float jumpEndTime = 0;


        SoundManager sound = new SoundManager();


        public override MovementState getMovementStateType()
        {
            return MovementState.AirMovement;
        }

        public override void initFromMoveStates()
        {
            heroMovementStatesFrom.Add(MovementState.Idle);
            heroMovementStatesFrom.Add(MovementState.GroundMovement);
            heroMovementStatesFrom.Add(MovementState.Crouching);
            heroMovementStatesFrom.Add(MovementState.HoldTarget);
        }

        public override void initValidActionStates()
        {

            base.initValidActionStates();

            heroValidActions.Add(ActionState.Shoot);
            heroValidActions.Add(ActionState.GrenadeThrow);
        }


        public override bool shouldChangeByInput(HeroMoveState heroState)
        {
            bool result = false;

            if (Input.GetButtonDown(playerInput.JumpButton))
            {
                result = true;
            }

            return result;

        }

        public override void EnterState()
        {

            base.EnterState();



            // Touching a wall on entry while not on a slope drops horizontal speed, so the hero
            // does not keep pushing into it.
            if (!(controller.collisions.climbingSlope || controller.collisions.descendingSlope))
            {
                if (controller.collisions.left || controller.collisions.right)
                {
                    heroStats.velocity.x = 0;
                }
            }


        }

        public override void StateUpdate(float deltaTime)
        {

            base.StateUpdate(deltaTime);

            Vector2 input = new Vector2(Input.GetAxisRaw(playerInput.HorizontalAxis), Input.GetAxisRaw(playerInput.VerticalAxis));
            bool shooting = statesController.IsFiring();

            // While firing, air speed is capped at twice the strafe walk speed instead of
            // maxMoveSpeed. input.x scales the cap, so a half tilt gives half the target.
            float maxSpeed = shooting ? strafeState.strafeWalkSpeed * 2 : maxMoveSpeed;

            float targetVelocityX = input.x * maxSpeed;


            heroStats.velocity.x = Mathf.SmoothDamp(heroStats.velocity.x, targetVelocityX, ref velocityXSmoothing, accelerationTimeAirborne);
            // Facing follows the sign of the smoothed velocity, not the raw input. It is left
            // alone while firing, so the aim side stays fixed.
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

            if (controller.collisions.above)
            {
                jumpInterrupt = true;
                heroStats.velocity.y = 0;
            }


            if (Input.GetButtonDown(playerInput.JumpButton))
            {
                // A press counts only while velocity.y is negative. On the ground, setBaseGravity
                // keeps y slightly negative (-20 × 1/60 ≈ -0.33 with default gravity), so ground
                // jumps pass. With maxJumpsNumber 2 and a count of 1, one more jump is allowed.
                if (heroStats.velocity.y < 0f && usedInAirCount < maxJumpsNumber)
                {
                 
                    sound.Play(jump, transform.position);

                    usedInAirCount++;
                    heroStats.velocity.y = jumpVelocity;

                    jumpEndTime = Time.time + timeToJumpApex;

                    if (controller.collisions.below)
                    {
                        SpawnAtFoot(groundJumpPrefab, Quaternion.identity, new Vector3(heroStats.facingDirection, 1, 1));
                    }
                    else
                    {
                        SpawnAtFoot(airJumpPrefab, Quaternion.identity, new Vector3(heroStats.facingDirection, 1, 1));
                    }

                }

            }
            else if (Time.time < jumpEndTime && Input.GetButtonUp(playerInput.JumpButton))
            {
                jumpInterrupt = true;
            }

            if (jumpInterrupt)
            {
                if (heroStats.velocity.y > 0)
                {
                    // Bleeds upward speed at 100 units per second, so a jumpVelocity of 10 reaches
                    // zero in 0.1 s.
                    heroStats.velocity.y = Mathf.MoveTowards(heroStats.velocity.y, 0, Time.deltaTime * 100);
                }
                else
                {
                    jumpInterrupt = false;
                }
            }


            addBaseGravity();

            // Leaving the ground without any jump counted still uses one jump, which leaves
            // maxJumpsNumber − 1 air jumps.
            if (!controller.collisions.below && usedInAirCount == 0)
            {
                usedInAirCount = 1;
            }


        }




        public override bool HasEnded()
        {

            return controller.collisions.below;

        }

        public override string getAnimationName()
        {

            // Rising or at the apex uses mainAnim; falling uses secondAnim.
            if (heroStats.velocity.y >= 0)
            {
                return base.mainAnim;
            }
            else
            {
                return base.secondAnim;
            }

        }

        public override void LeaveState()
        {

            base.LeaveState();


            setBaseGravity();

            //Cap velocity
            if (heroStats.velocity.y < heroStats.maxFallVelocityY)
            {
                heroStats.velocity.y = heroStats.maxFallVelocityY;
            }

        }

        /// <summary>
        /// Places the effect at the collider's horizontal centre (transform x plus box offset) and
        /// at the transform's height, with z at 0. The x scale of ±1 mirrors the effect to the
        /// facing side.
        /// </summary>
        private void SpawnAtFoot(GameObject prefab, Quaternion rotation, Vector3 scale)
        {
            // find position
            Vector3 spawnPosition = new Vector3((controller.colliderBox.transform.position.x + controller.colliderBox.offset.x), controller.colliderBox.transform.position.y);
            GameObject effect = Instantiate(prefab, spawnPosition, rotation);
            effect.transform.localScale = scale;

        }

    }
}
