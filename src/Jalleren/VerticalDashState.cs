/*
 * Drives the hero straight up for a fixed time and shows ghost trails while it runs. It is chosen
 * when the dash button is pressed with input pointing mostly up or down. It can be entered from
 * the air, ground, idle and crouching states, and it can be used only once while airborne. Upward
 * speed falls off linearly over the dash.
 */
using UnityEngine;

namespace Jalleren
{
    public class VerticalDashState : HeroMoveState
    {
        public SkeletonGhost skeletonGhost;
        /// <summary>
        /// Dash length in seconds; HasEnded compares the base class's active time against it.
        /// </summary>
        public float maxActiveTime = 0.3f;
        public float speed = 100f;

        public VerticalDashState ()
            : base()
        {
        }

        public override MovementState getMovementStateType()
        {
            return MovementState.DashVertical;
        }

        public override bool HasEnded()
        {
            return currentActiveTime >= maxActiveTime;
        }

        public override void EnterState()
        {
            base.EnterState();
            skeletonGhost.ghostingEnabled = true;
            // Horizontal speed is zeroed on entry so the dash goes straight up.
            heroStats.velocity.x = 0;
        }

        public override bool shouldChangeByInput(HeroMoveState heroState)
        {
            if (Input.GetButtonDown(playerInput.DashButton))
            {
                Vector2 directionalInput = new Vector2(Input.GetAxisRaw(playerInput.HorizontalAxis), Input.GetAxisRaw(playerInput.VerticalAxis));
                float axisX = Mathf.Abs(directionalInput.x);
                float axisY = Mathf.Abs(directionalInput.y);
                if (axisX != 0)
                {
                    // Absolute values keep the angle in the range 0 to 90 degrees, and 45 or more
                    // means the vertical part is at least as large as the horizontal. For example,
                    // input (1, 1) gives 45 and qualifies, while (1, 0.5) gives about 26.6 and
                    // does not.
                    float ratio = axisY / axisX;
                    float angle = Mathf.Atan(ratio) * Mathf.Rad2Deg;
                    if (angle >= 45)
                    {
                        return true;
                    }
                }
                else
                {
                    // With no horizontal input the ratio cannot be formed, so any vertical input
                    // counts; no input at all returns false.
                    if (axisY > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public override bool canChangeToStateFrom(HeroMoveState heroStateFrom)
        {
            bool change = false;
            // Requires usedInAirCount below 1, so once it is set to 1 the dash cannot be entered
            // again while it stays there.
            if (usedInAirCount < 1 && base.canChangeToStateFrom(heroStateFrom) && IsAvailble())
            {
                change = true;
            }
            return change;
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
            // Marks the dash as used if the controller reports no ground below while it runs.
            if (!controller.collisions.below && usedInAirCount == 0)
            {
                usedInAirCount = 1;
            }
            // Speed drops linearly from full to zero: with the defaults it is 100 at the start, 50
            // after 0.15 s and 0 at 0.3 s.
            heroStats.velocity.y = speed * (1 - (currentActiveTime / maxActiveTime));
        }

        public override void LeaveState()
        {
            base.LeaveState();
            skeletonGhost.ghostingEnabled = false;
        }
    }
}
