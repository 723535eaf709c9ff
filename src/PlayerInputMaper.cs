/*
 * Maps each player action to the name of a Unity input axis or button and exposes the names
 * through read-only properties, so the same component type serves either player. The base Start
 * sets every name to empty. PlayerOneInputMaper and PlayerTwoInputMaper declare their own Start
 * that fills in per-player names, and StrafeLockOnState reads them each frame.
 */
using UnityEngine;

public class PlayerInputMaper : MonoBehaviour
{

    protected string horizontal;

    public string HorizontalAxis { get { return horizontal; } }

    protected string vertical;

    public string VerticalAxis { get { return vertical; } }

    protected string jump;

    public string JumpButton { get { return jump; } } 


    protected string fire;

    public string FireButton { get { return fire; } }


    protected string holdTarget;

    public string HoldTaregtButton { get { return holdTarget; } }


    protected string crouch;

    public string CrouchButton { get { return crouch; } }


    protected string dash;

    public string DashButton { get { return dash; } } 


    protected string grenade;

    public string GrenadeButton { get { return grenade; } }


    protected string interact;

    public string InteractButton { get { return interact; } } 
	  

    protected string lockTarget;

    public string LockTargetButton { get { return lockTarget; } } 
	  
  
  
    protected string lockNextTarget;
	  
    public string LockNextTargetButton { get { return lockNextTarget; } } 
	  

    /// <summary>
    /// The names are not set until Start runs, so code that reads the properties earlier sees null.
    /// </summary>
    void Start ()
    {

        horizontal = string.Empty;
        vertical = string.Empty;
        jump = string.Empty;
        fire = string.Empty;
        holdTarget = string.Empty;
        crouch = string.Empty;
        dash = string.Empty;
        grenade = string.Empty;
        interact = string.Empty;
        lockTarget = string.Empty;
        lockNextTarget = string.Empty;
    }

}
