/*
 * Fills every input name with its Player1 variant for the first player's controls.
 */
using UnityEngine;

public class PlayerOneInputMaper : PlayerInputMaper
{
    void Start ()
    {

        horizontal = "HorizontalPlayer1";
        vertical = "VerticalPlayer1";
        jump = "JumpPlayer1";
        fire = "FirePlayer1";
        holdTarget = "HoldTargetPlayer1";
        crouch = "CrouchPlayer1";
        dash = "DashPlayer1";
        grenade = "GrenadePlayer1";
        interact = "InteractPlayer1";
        lockTarget = "LockTargetPlayer1";
        lockNextTarget = "LockNextTargetPlayer1";
    }
}
