/*
 * Uses the same mapping as the first player, with each name ending in Player2 so the second player
 * has separate Unity input entries.
 */
using UnityEngine;

public class PlayerTwoInputMaper : PlayerInputMaper
{
    void Start ()
    {

        horizontal = "HorizontalPlayer2";
        vertical = "VerticalPlayer2";
        jump = "JumpPlayer2";
        fire = "FirePlayer2";
        holdTarget = "HoldTargetPlayer2";
        crouch = "CrouchPlayer2";
        dash = "DashPlayer2";
        grenade = "GrenadePlayer2";
        interact = "InteractPlayer2";
        lockTarget = "LockTargetPlayer2";
        lockNextTarget = "LockNextTargetPlayer2";
    }
}
