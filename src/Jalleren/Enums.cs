/*
 * Shared enums of the hero code: hit kinds, stat kinds, action and move types, aim directions and
 * lock-on modes.
 */
namespace Jalleren
{
    public enum HitType
    {
        Normal,
        Interupting,
        InstaKill,
        Demolition,
        DemolitionStrong
    }

    public enum HeroStatType
    {
        Health,
        Energy
    }

    /// <summary>
    /// Each HeroActionState subclass returns one of these from getActionStateType; the base class
    /// returns None.
    /// </summary>
    public enum ActionState
    {
        None,
        IdleAction,
        Shoot,
        GrenadeThrow,
        Interact
    }

    public enum TargetingDirection
    {
        N,
        S,
        E,
        W,
        NE,
        NW,
        SE,
        SW
    }

    public enum BlockingMoveState
    {
        None,
        Crouching,
        DashVertical,
        DashHorizontal
    }

    public enum PlayerDamageState
    {
        Normal,
        Hurt
    }

    public enum PlayerActionState
    {
        None
    }

    public enum MarkerMode
    {
        MarkingMulti,
        MarkingLocked
    }
}
