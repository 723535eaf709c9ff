/*
 * Runs the controllable character each frame. It reads fire, direction, dash, crouch and jump
 * input, builds a velocity and hands it to Controller2D to move. It then sorts the result into a
 * movement state and picks a Spine animation. A PlayerStateControler holds the movement state, the
 * targeting direction and the blocking move states. While a blocking move such as a crouch or dash
 * is active, it supplies the velocity and animation in place of the normal walk, jump and
 * wall-slide physics. Start derives gravity and jump speed once from jump height and time to apex.
 */
using UnityEngine;
using Jalleren;

[RequireComponent(typeof(Controller2D))]
public class Player : MonoBehaviour
{

	public Transform graphicks; //this is some junk so facing direction work with spine angle
	public SkeletonAnimation skeletonAnimation;
	public SkeletonGhost skeletonGhost;

	[SpineAnimation("", "skeletonAnimation")]
	public string runName = "run";
	[SpineAnimation("", "skeletonAnimation")]
	public string idleName = "idle";
	[SpineAnimation("", "skeletonAnimation")]
	public string slidingName = "sliding";
	[SpineAnimation("", "skeletonAnimation")]
	public string jumpingName = "jumpEx";
	[SpineAnimation("", "skeletonAnimation")]
	public string fallingName = "fallEx";
	[SpineAnimation("", "skeletonAnimation")]
	public string rollingName = "rollEX";
	[SpineAnimation("", "skeletonAnimation")]
	public string crouchingName = "rollEX";

	public float jumpHeight = 4;
	public float timeToJumpApex = .4f; // time from the jump until the highest point is reached

	public float maxFallVelocityY = -50;
	float accelerationTimeAirborne = .3f;
	float accelerationTimeGrounded = .07f;
	float moveSpeed = 24;

	public float wallSlideSpeedMax = 3; //if too low it floats down the wall, it overrides gravity and maxfall velocity
	public Vector2 wallJumpClimb; //the explosion effect when you climb and jump
	public Vector2 wallJumpOff; //the explosion effect when you jump off
	public Vector2 wallLeap; //the explosion effect when you strongly jump down off the wall

	public float wallStickTime = .25f; //time how long you stand on wall before sliding
	float timeToWallUnstick;


	/// <summary>
	/// Shared across the frame: updatePlayerMoveState and UpdateTargetingPose write it, and
	/// shooting, facing and animation choice read it.
	/// </summary>
	Jalleren.PlayerStateControler stateConroller = new Jalleren.PlayerStateControler();

	/// <summary>
	/// 1 faces right and -1 faces left; it is used directly as the x scale of the graphics and
	/// picks the targeting direction when there is no input.
	/// </summary>
	int facingDirection = 1;

	string lastAnimationName = string.Empty;
	string lastTargetingPoseName = string.Empty;

	float gravity;
	float jumpVelocity;
	/// <summary>
	/// Persists between frames, so SmoothDamp, gravity and the jump interrupt all build on last
	/// frame's value.
	/// </summary>
	Vector3 velocity;
	float velocityXSmoothing;
	float jumpEndTime;
	/// <summary>
	/// Set when jump is released early, and stays set until upward speed is gone.
	/// </summary>
	bool jumpInterrupt = false;
	Controller2D controller;

	public float speedOfgame = 1f;

	void Start ()
	{
		controller = GetComponent<Controller2D>();

		// Comes from h = g t^2 / 2 solved for g: with height 4 and apex time 0.4 this gives -50,
		// and jumpVelocity is then 50 * 0.4 = 20.
		gravity = -(2 * jumpHeight) / Mathf.Pow (timeToJumpApex, 2);
		jumpVelocity = Mathf.Abs (gravity) * timeToJumpApex;
		print ("Gravity: " + gravity + "  Jump Velocity: " + jumpVelocity);
		// Scales time for the whole game, not just this object.
		Time.timeScale = speedOfgame;

		//shall not collide with anything, since we have register that collision in controller before
		Physics2D.IgnoreLayerCollision (0, 8, true);
		Physics2D.IgnoreLayerCollision (0, 0, true);
	}

	void UpdateTargetingPose (Vector2 input)
	{
		// Track index for the aiming pose; body animations use track 0 and the shot uses track 1,
		// so they layer rather than replace each other.
		int targetPosLayer = 2;
		string targetAnimation = null;
		// Exactly one of the following branches matches any input; for example, input (-1, 1)
		// picks the half-up pose and NW.
		if (input.x == 0 && input.y > 0) {
			/// Arrow Up
			targetAnimation = "TargetH1UP";
			stateConroller.currentTargetingDirection = TargetingDirection.N;
		}
		if (input.x == 0 && input.y < 0) {
			/// Arrow Down
			targetAnimation = "TargetH1Down";
			stateConroller.currentTargetingDirection = TargetingDirection.S;
		}
		if (input.x != 0 && input.y == 0) {
			/// Arrow Left/Right
			targetAnimation = "TargetH1Half";
			if (input.x >= 0)
				stateConroller.currentTargetingDirection = TargetingDirection.E;
			else
				stateConroller.currentTargetingDirection = TargetingDirection.W;
		}
		if (input.x != 0 && input.y > 0) {
			/// NE  or NW
			targetAnimation = "TargetH1HalfUP";
			if (input.x >= 0)
				stateConroller.currentTargetingDirection = TargetingDirection.NE;
			else
				stateConroller.currentTargetingDirection = TargetingDirection.NW;
		}
		if (input.x != 0 && input.y < 0) {
			/// SE or SW
			targetAnimation = "TargetH1HalfDown";
			if (input.x >= 0)
				stateConroller.currentTargetingDirection = TargetingDirection.SE;
			else
				stateConroller.currentTargetingDirection = TargetingDirection.SW;
		}
		//regulation if no input is active, by facing only
		if (input.x == 0 && input.y == 0) {
			targetAnimation = "TargetH1Half";
			if (facingDirection  == 1) {
				stateConroller.currentTargetingDirection = TargetingDirection.E;
			} else {
				stateConroller.currentTargetingDirection = TargetingDirection.W;
			}
		}

		// The pose is set only when it changes, so it is not restarted every frame; a change also
		// delays the next shot by 0.2 s.
		if (targetAnimation != null && targetAnimation != lastTargetingPoseName) {
			lastTargetingPoseName = targetAnimation;
			skeletonAnimation.state.SetAnimation (targetPosLayer, targetAnimation, true);
			shootInterval = 0.2f;
		}
	}

	float shootInterval = 0;
	public GameObject bullet;
	public Transform spawnPoint;

	void Update ()
	{
		// Counts down every frame, and firing needs it at or below zero, which limits fire to one
		// shot every 0.2 s while the button is held.
		shootInterval -= Time.deltaTime;
		if (Input.GetButton ("Fire1") && shootInterval <= 0) {
			//poor hack to stop to many bullets, more like to invoke rate
			shootInterval = 0.2f;

			Debug.Log ("Fire Shoot");
			// Angles are in degrees around z, counterclockwise from east: N is 90, W 180, S 270,
			// and the diagonals fall in between.
			Quaternion rotation = Quaternion.Euler (0, 0, 0);
			if (stateConroller.currentTargetingDirection == TargetingDirection.N) {
				rotation = Quaternion.Euler (0, 0, 90);
			}
			if (stateConroller.currentTargetingDirection == TargetingDirection.S) {
				rotation = Quaternion.Euler (0, 0, 270);
			}
			if (stateConroller.currentTargetingDirection == TargetingDirection.E) {
				rotation = Quaternion.Euler (0, 0, 0);
			}
			if (stateConroller.currentTargetingDirection == TargetingDirection.W) {
				rotation = Quaternion.Euler (0, 0, 180);
			}
			if (stateConroller.currentTargetingDirection == TargetingDirection.NE) {
				rotation = Quaternion.Euler (0, 0, 45);
			}
			if (stateConroller.currentTargetingDirection == TargetingDirection.NW) {
				rotation = Quaternion.Euler (0, 0, 135);
			}
			if (stateConroller.currentTargetingDirection == TargetingDirection.SE) {
				rotation = Quaternion.Euler (0, 0, 315);
			}
			if (stateConroller.currentTargetingDirection == TargetingDirection.SW) {
				rotation = Quaternion.Euler (0, 0, 225);
			}
			GameObject b = Instantiate (bullet, spawnPoint.position, rotation);
			// The bullet receives the controller's previous-frame velocity through a message, so
			// it takes on the player's motion.
			b.SendMessage ("AddVelocity", (Vector2)controller.collisions.velocityOld);
			skeletonAnimation.state.SetAnimation (1, "shoot", false);
		}

		//geting (better to say) imput vector fot directions
		Vector2 input = new Vector2 (Input.GetAxisRaw ("Horizontal"), Input.GetAxisRaw ("Vertical"));
		if (input.x > 0) {
			facingDirection = 1;
		} else if (input.x < 0) {
			facingDirection = -1;
		}
		// While wall sliding, facing is forced away from the wall, overriding the input.
		if (stateConroller.getCurrentMoveState() == MovementState.WallSliding) {
			if (controller.collisions.left) {
				facingDirection = 1;
			}
			if (controller.collisions.right) {
				facingDirection = -1;
			}
		}

		UpdateTargetingPose(input);

		// Blocking moves are handled first, and normal movement runs only if none is active
		// afterwards, so a blocking state started this frame already stops walking and jumping.
		handleBlockingMoveStates (input);
		if (!stateConroller.hasBlockingState ()) {
			handleTypicalMovement (input);
		}
		controller.Move (velocity);

		// Classification uses this frame's velocity together with the collision flags that Move
		// just produced.
		updatePlayerMoveState (velocity);
		updateGraphics ();
	}


	void updateGraphics ()
	{
		graphicks.localScale = new Vector3 (facingDirection, 1, 1);
		// A blocking state's animation wins, and the movement-state switch is skipped.
		if (stateConroller.hasBlockingState ()) {
			setAnimation (stateConroller.getCurrentBlockingMoveState ().getAnimationName ());
			return; //dont allow to change for other animations, until this is finished
		}
		switch (stateConroller.getCurrentMoveState ()) {
		case MovementState.Run:
			setAnimation (runName);
			break;

		case MovementState.Idle:
			setAnimation (idleName);
			break;

		case MovementState.Jump:
			setAnimation (jumpingName);
			break;

		case MovementState.Fall:
			setAnimation (fallingName);
			break;

		case MovementState.WallSliding:
			setAnimation (slidingName);
			break;
		// States with no case here leave the current animation playing.
		default:
			break;
		}
	}

	void updatePlayerMoveState (Vector2 velocity)
	{
		// Touching a wall while airborne and not rising counts as wall sliding and skips the other
		// checks.
		if (controller.collisions.left || controller.collisions.right) {
			if (!controller.collisions.below && velocity.y <= 0) {
				stateConroller.changeMovementSate (MovementState.WallSliding);
				return;
			}
		}

		if (controller.collisions.below) {
			// A dead zone of 0.1 makes small leftover speed from SmoothDamp still count as Idle.
			if (velocity.x > 0.1 || velocity.x < -0.1) {
				stateConroller.changeMovementSate (MovementState.Run);
			} else {
				stateConroller.changeMovementSate (MovementState.Idle);
			}
		} else {   //not colliding with anything, means not on the floor -> jump
			// A vertical speed of exactly zero in the air leaves the previous state unchanged.
			if (velocity.y > 0) {
				stateConroller.changeMovementSate (MovementState.Jump);
			}
			if (velocity.y < 0) {
				stateConroller.changeMovementSate (MovementState.Fall);
			}
		}
	}

	void handleBlockingMoveStates (Vector2 input)
	{
		// Ticks every blocking state, so each keeps its own timing even when it is not current.
		stateConroller.updateAllBlockingStates (Time.deltaTime); //timer for all blockingMoveStates
		IBlockingMoveState currentBlockingState = stateConroller.getCurrentBlockingMoveState ();
		if (currentBlockingState != null) {   //apply updetes when current state is active, and has ended
			if (currentBlockingState.hasEnded ()) {   //the state end, need to change blocker
				stateConroller.changeBlockingMoveSate (BlockingMoveState.None);
				// Ghosting is turned off here because it is turned on only when a state starts.
				skeletonGhost.ghostingEnabled = false;
			} else {    //state is effective
				// update veclocitie and all other updetes..				
				currentBlockingState.updateVelocity (facingDirection, ref velocity, Time.deltaTime);
				currentBlockingState.update (Time.deltaTime);
			}
		} else {  //availble to change on  non blocking states
			// Crouch needs ground contact and zeroes horizontal speed; the dash checks have no
			// ground condition.
			if (controller.collisions.below && Input.GetButton ("Crouch")) {  //if no blockker is active update if the user press button
				velocity.x = 0;
				Debug.Log ("Crouching");
				stateConroller.changeBlockingMoveSate (BlockingMoveState.Crouching);
			}
			// The checks run in order and each accepted change replaces the last one, so
			// DashHorizontal wins over DashVertical if both are held and ready.
			if (Input.GetButton ("DashVertical")) {
				Debug.Log ("Dash Vertical");
				stateConroller.changeBlockingMoveSate (BlockingMoveState.DashVertical);
			}
			if (Input.GetButton ("DashHorizontal")) {
				Debug.Log ("Dash Horizontal");
				stateConroller.changeBlockingMoveSate (BlockingMoveState.DashHorizontal);
			}
			if (stateConroller.hasBlockingState () && stateConroller.getCurrentBlockingMoveState ().hasGhost ()) {
				skeletonGhost.ghostingEnabled = true;
			}
		}
	}


	void handleTypicalMovement (Vector2 input)
	{
		// A wall on the left gives -1, and any other case, including no wall, gives 1; wall jumps
		// use -wallDirX to push away from the wall.
		int wallDirX = (controller.collisions.left) ? -1 : 1;
		
		float targetVelocityX = input.x * moveSpeed;
		// SmoothDamp eases toward the target speed in about 0.07 s on the ground and 0.3 s in the
		// air, which gives weaker control in the air.
		velocity.x = Mathf.SmoothDamp (velocity.x, targetVelocityX, ref velocityXSmoothing, (controller.collisions.below) ? accelerationTimeGrounded : accelerationTimeAirborne);
		
		//wall sliding
		if ((controller.collisions.left || controller.collisions.right) && 
		    (!controller.collisions.below) &&
		    velocity.y < 0) {
			// Caps the slide speed: with the default 3, a fall at -10 becomes -3.
			if (velocity.y < -wallSlideSpeedMax) {
				velocity.y = -wallSlideSpeedMax;
			}
			// While the stick timer runs, horizontal motion is held at zero. The timer counts down
			// only while the input points away from the wall, and any other input refills it, so
			// the player must push away for wallStickTime to let go.
			if (timeToWallUnstick > 0) {
				velocityXSmoothing = 0;
				velocity.x = 0;
				if (input.x != wallDirX && input.x != 0) {
					timeToWallUnstick -= Time.deltaTime;
				} else {
					timeToWallUnstick = wallStickTime;
				}
			} else {
				timeToWallUnstick = wallStickTime;
			}
		}

		//kills velocity y when hit something
		if (controller.collisions.above || controller.collisions.below) {
			velocity.y = 0;
		}

		if (Input.GetButtonDown ("Jump")) {
			// Wall jumps compare raw input with wallDirX: pushing into the wall climbs, no input
			// hops off and pushing away leaps, and each one sets x away from the wall.
			if (stateConroller.getCurrentMoveState () == MovementState.WallSliding) {
				if (wallDirX == input.x) {
					velocity.x = -wallDirX * wallJumpClimb.x;
					velocity.y = wallJumpClimb.y;
				} else if (input.x == 0) {
					velocity.x = -wallDirX * wallJumpOff.x;
					velocity.y = wallJumpOff.y;
				} else {
					velocity.x = -wallDirX * wallLeap.x;
					velocity.y = wallLeap.y;
				}
			}
			// Ground jumps record when the apex would be reached, and releasing jump before then
			// cuts the jump short.
			if (controller.collisions.below) {
				velocity.y = jumpVelocity;
				jumpEndTime = Time.time + timeToJumpApex;
			}
		} else if (Time.time < jumpEndTime && Input.GetButtonUp ("Jump")) {
			jumpInterrupt = true;
		}


		if (jumpInterrupt) {

			if (velocity.y > 0) {
				// Upward speed drains at 100 units per second instead of stopping at once, and the
				// flag clears once the player is no longer rising.
				velocity.y = Mathf.MoveTowards (velocity.y, 0, Time.deltaTime * 100);
			} else {
				jumpInterrupt = false;
			}
		}

		// Gravity is added after the collision zeroing, so even on the ground velocity.y ends each
		// frame at gravity times deltaTime below zero.
		velocity.y += gravity * Time.deltaTime;
		if (velocity.y < maxFallVelocityY) {
			velocity.y = maxFallVelocityY;
		}
	}



	void setAnimation (string animationName)
	{
		if (lastAnimationName != animationName) {
			// Only a new name restarts track 0, so calling this every frame does not reset the
			// looping animation.
			skeletonAnimation.state.SetAnimation (0, animationName, true);
			lastAnimationName = animationName;
		}
	}

}
