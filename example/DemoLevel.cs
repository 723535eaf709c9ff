// The demo level, laid out as a Unity scene would be: objects, components, inspector fields,
// prefabs and layers. Registered as a scene, so that loading it again rebuilds it.
using Jalleren;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the whole level by hand. Build fills the static prefab fields first, then places the
/// ground, the two heroes, the older Player and the props, setting each component's inspector
/// fields the way a scene file would.
/// </summary>
public static class DemoLevel
{
    /// <summary>
    /// Load loads this name, and Program prints it and watches the active scene's name for a
    /// change.
    /// </summary>
    public const string SceneName = "Demo";

    /// <summary>
    /// Masks below are built as 1 &lt;&lt; layer: GroundLayer alone is 256, and GroundLayer with
    /// EnemyLayer is 256 + 1024 = 1280.
    /// </summary>
    public const int GroundLayer = 8;
    public const int HeroLayer = 9;
    public const int EnemyLayer = 10;
    public const int ProjectileLayer = 11;
    public const int PropLayer = 12;
    public const int MarkerLayer = 13;

    /// <summary>
    /// Animation names of the two heroes' skeleton; MakeHero names its state and action animations
    /// from this list.
    /// </summary>
    static readonly SkeletonDataAsset heroSkeleton = new SkeletonDataAsset(
        "idle", "run", "jump", "fall", "crouch", "aim", "dashCharge", "dash", "dashUp", "pushBack", "dead", "dying",
        "dance", "hit", "blink", "gunSetup", "gunIdle", "gunAim", "shoot", "throw");

    static readonly SkeletonDataAsset playerSkeleton = new SkeletonDataAsset(
        "run", "idle", "sliding", "jumpEx", "fallEx", "rollEX", "Crouch", "DashHorizontal", "DashVertical", "shoot",
        "TargetH1UP", "TargetH1Down", "TargetH1Half", "TargetH1HalfUP", "TargetH1HalfDown");

    // The prefabs of the level being built.
    static GameObject explosion, heroBullet, grenade, groundJump, airJump, chargedDash;

    public static void Register()
    {
        SceneManager.RegisterScene(SceneName, Build);
        // The win scene that DemonicDoors loads: an empty placeholder.
        SceneManager.RegisterScene("OutroWin", delegate { });
    }

    // Loads the level and steps the frame that builds it.
    public static void Load()
    {
        SceneManager.LoadScene(SceneName);
        Engine.Step();
    }

    static void Build()
    {
        // These pairs only switch off physics contacts between layers, so projectiles pass through
        // heroes and through each other. Bullets also carry their own collisionMask, given in
        // Bullet.
        Physics2D.IgnoreLayerCollision(ProjectileLayer, HeroLayer, true);
        Physics2D.IgnoreLayerCollision(ProjectileLayer, ProjectileLayer, true);
        // The lock-on marker's range looks only for enemies.
        Physics2D.IgnoreLayerCollision(MarkerLayer, HeroLayer, true);
        Physics2D.IgnoreLayerCollision(MarkerLayer, PropLayer, true);

        // explosion must exist before Bullet and Grenade run, because both copy this static field
        // into their movers when they are created.
        explosion = Effect("Explosion");
        // The blast a grenade leaves is a 3 by 3 trigger with a kinematic body and a damager
        // lifetime of 0.2.
        GameObject damager = Prefab("ExplosionDamager", ProjectileLayer);
        Box(damager, 3f, 3f, false);
        damager.AddComponent<Rigidbody2D>().isKinematic = true;
        damager.AddComponent<ExplosionDamager>().damagerLifeTime = 0.2f;
        grenade = Grenade(damager);
        // Hero bullets hurt enemies only and get mask 1280, the ground and enemy layers.
        heroBullet = Bullet("HeroBullet", false, true, (1 << GroundLayer) | (1 << EnemyLayer));
        // These effects, heroBullet and grenade must all exist before MakeHero below hands them to
        // the hero's states.
        groundJump = Effect("GroundJumpEffect");
        airJump = Effect("AirJumpEffect");
        chargedDash = Effect("ChargedDashEffect");
        GameObject pickUpEffect = Effect("PickUpEffect");

        // The ground spans x from -11 to 109 with its top at y 0. The walls at -11.5 and 109.5 are
        // one unit wide, so they close both ends exactly.
        Solid("Ground", 49f, -0.5f, 120f, 1f, GroundLayer);
        Solid("WallLeft", -11.5f, 5f, 1f, 10f, GroundLayer);
        Solid("WallRight", 109.5f, 5f, 1f, 10f, GroundLayer);
        // Heroes stand at y 0 on the ground's top, One at x 0 and Two five units to the left, and
        // each gets its own input mapper.
        MakeHero("One", 0f).AddComponent<PlayerOneInputMaper>();
        MakeHero("Two", -5f).AddComponent<PlayerTwoInputMaper>();
        MakePlayer();

        // Pickups get Make's 1 by 1 trigger on PropLayer. The heroes' collisionMask leaves
        // PropLayer out, so props never stop a hero's movement.
        Make("EnergyPack", 6f, 0.5f, PropLayer, true).AddComponent<EnergyPack>().pickUpEffect = pickUpEffect;
        Make("HealthPack", 9f, 0.5f, PropLayer, true).AddComponent<HealthPack>().pickUpEffect = pickUpEffect;
        var pack = Make("PickablePack", 12f, 0.5f, PropLayer, true).AddComponent<PickablePack>();
        pack.type = HeroStatType.Energy;
        pack.pickUpEffect = pickUpEffect;
        var upgrade = Make("PickableUpgrade", 15f, 0.5f, PropLayer, true).AddComponent<PickableUpgrade>();
        upgrade.upgradeList.Add(MovementState.DashHorizontal);
        upgrade.pickUpEffect = pickUpEffect;

        GameObject gas = Make("Gas", 22f, 1.5f, PropLayer, true);
        // Resized to 3 by 3 around (22, 1.5), the gas covers y from 0 to 3.
        gas.GetComponent<BoxCollider2D>().size = new Vector2(3f, 3f);
        gas.AddComponent<GasDamager>();

        // Destructibles are solid boxes on EnemyLayer. That puts them inside the hero bullets'
        // mask of 1280, and they block heroes unless ignorSomeLayers removes the enemy layer.
        GameObject box = Make("DestructibleBox", 30f, 0.5f, EnemyLayer, false);
        var destructibleBox = box.AddComponent<DestructibleBox>();
        destructibleBox.helathPoints = 100f;
        destructibleBox.listExplosions.Add(explosion);
        // The wall is 1 by 4 and centred at y 2, so it reaches from the ground's top to y 4.
        GameObject wall = Make("DestructibleWall", 38f, 2f, EnemyLayer, false);
        wall.GetComponent<BoxCollider2D>().size = new Vector2(1f, 4f);
        wall.AddComponent<DestructibleWall>().explosion = explosion;

        // No trigger argument is given, so the door has no collider; the switch below gets the
        // DoorController added to it.
        GameObject door = Make("Door", 50f, 2f, PropLayer);
        door.AddComponent<Animation>();
        Make("DoorSwitch", 46f, 1f, PropLayer, true).AddComponent<DoorSwitch>().door = door.AddComponent<DoorController>();
        // The lift is on GroundLayer so heroes can stand on it. It is 3 by 0.5 at (60, 4), with
        // its waypoint 4 units higher.
        GameObject lift = Make("Lift", 60f, 4f, GroundLayer, false);
        lift.GetComponent<BoxCollider2D>().size = new Vector2(3f, 0.5f);
        var platform = lift.AddComponent<PlatformController>();
        platform.waypointOffset = new Vector3(0f, 4f, 0f);
        Make("LiftSwitch", 56f, 1f, PropLayer, true).AddComponent<LiftSwitch>().lift = platform;

        // The turret has no collider. Its bullets hurt heroes and use mask 256 + 512 = 768, the
        // ground and hero layers.
        GameObject turret = Make("GunTurret", 70f, 6f, PropLayer);
        turret.AddComponent<GunTurret>().bullet = Bullet("TurretBullet", true, false, (1 << GroundLayer) | (1 << HeroLayer));
        // The range is a 16 by 12 trigger centred on the turret, covering x 62 to 78 and y 0 to
        // 12; GunTurret fires only while it has a target.
        GameObject range = Make("Range", 70f, 6f, PropLayer, true, turret.transform);
        range.GetComponent<BoxCollider2D>().size = new Vector2(16f, 12f);
        range.AddComponent<RangeChecker>();

        MakeDemonicDoors(86f);

        // The laser base has no collider but does have a kinematic body. Its damage of 100 equals
        // a hero's full health.
        var laser = Make("Laser", 96f, 0f, PropLayer);
        laser.AddComponent<Rigidbody2D>().isKinematic = true;
        laser.AddComponent<LaserDamager>().dmgAmount = 100f;
        // The switchable beam is a solid 0.5 by 4 child from y 0 to 4, on PropLayer, which hero
        // movement does not test.
        Make("Laser Swichable", 96f, 2f, PropLayer, false, laser.transform).GetComponent<BoxCollider2D>().size = new Vector2(0.5f, 4f);

        new GameObject("DialogueManager").AddComponent<DialogueManager>().dialog = new GameObject("Dialog");
    }

    /// <summary>
    /// Builds one hero: body, stats and graphics children, then the movement and action states,
    /// then the HeroController. It reads the prefab fields that Build sets first.
    /// </summary>
    static GameObject MakeHero(string heroName, float x)
    {
        var hero = new GameObject("Hero " + heroName) { layer = HeroLayer };
        hero.transform.position = new Vector3(x, 0f);
        // The 1 by 2 box is lifted by an offset of 1, so its bottom sits at the hero's position,
        // the feet.
        BoxCollider2D body = Box(hero, 1f, 2f, false);
        body.offset = new Vector2(0f, 1f);
        // The body is kinematic, so it follows Controller2D's Translate and not gravity.
        hero.AddComponent<Rigidbody2D>().isKinematic = true;
        var controller = hero.AddComponent<Controller2D>();
        // Ground and enemies block the hero. When ignorSomeLayers is set, ignoredLayers 1024 is
        // removed from the mask, which leaves 256, so the hero passes through enemy-layer objects.
        controller.collisionMask = (1 << GroundLayer) | (1 << EnemyLayer);
        controller.ignoredLayers = 1 << EnemyLayer;
        var stats = hero.AddComponent<HeroStats>();
        stats.statsList.Add(new HeroStat { type = HeroStatType.Health, currentValue = 100f, maxValue = 100f });
        // Health starts full at 100. Energy starts at 50 of 100, with recharge values 5 and 0.5.
        stats.statsList.Add(new HeroStat { type = HeroStatType.Energy, currentValue = 50f, maxValue = 100f, reachargeValue = 5f, rechargeTime = 0.5f });
        hero.AddComponent<StrafeLockOnState>();

        // Make sets world positions, so each child is given the hero's own x. With 0 instead, hero
        // Two's graphics would sit five units away from it.
        GameObject graphics = Make("Graphics", x, 0f, 0, null, hero.transform);
        var skeleton = graphics.AddComponent<SkeletonAnimation>();
        skeleton.skeletonDataAsset = heroSkeleton;
        // The plain ghost serves both dashes; the charged ghost is used only by the horizontal
        // dash.
        var ghost = graphics.AddComponent<SkeletonGhost>();
        var chargedGhost = graphics.AddComponent<SkeletonGhost>();
        GameObject aimBone = Make("AimBone", x, 1.2f, 0, null, graphics.transform);
        aimBone.AddComponent<SkeletonUtilityBone>();
        // The gun spawn sits one unit ahead at aim height. It is a child of the aim bone, so it
        // moves with the bone.
        Transform gunSpawn = Make("GunSpawn", x + 1f, 1.2f, 0, null, aimBone.transform).transform;
        Transform grenadeSpawn = Make("GrenadeSpawn", x + 0.6f, 1.6f, 0, null, graphics.transform).transform;
        // The lock-on range is 24 by 12, centred at height 1, and reaches 12 units to each side of
        // the hero.
        GameObject marker = Make("Marker", x, 1f, MarkerLayer, true, hero.transform);
        marker.GetComponent<BoxCollider2D>().size = new Vector2(24f, 12f);
        marker.AddComponent<Rigidbody2D>().isKinematic = true;
        marker.AddComponent<TargetMarker>();

        var states = hero.AddComponent<HeroStateControler>();
        states.skeletonAnimation = skeleton;
        // List order sets which input wins: walking, which any stick input starts, comes after
        // the moves that a button starts.
        states.heroMovementStates.Add(MoveState<IdleState>(hero, skeleton, "idle"));
        var air = MoveState<AirMovementState>(hero, skeleton, "jump", "fall");
        air.groundJumpPrefab = groundJump;
        air.airJumpPrefab = airJump;
        air.jump = new AudioClip("jump");
        states.heroMovementStates.Add(air);
        states.heroMovementStates.Add(MoveState<CrouchState>(hero, skeleton, "crouch"));
        states.heroMovementStates.Add(MoveState<HoldTargetState>(hero, skeleton, "aim"));
        var dash = MoveState<HorizontalDashState>(hero, skeleton, "dashCharge", "dash");
        dash.skeletonGhost = ghost;
        dash.skeletonGhostCharged = chargedGhost;
        dash.chargedEffect = chargedDash;
        dash.coolDownTime = 0.5f;
        states.heroMovementStates.Add(dash);
        var dashUp = MoveState<VerticalDashState>(hero, skeleton, "dashUp");
        dashUp.skeletonGhost = ghost;
        dashUp.coolDownTime = 0.5f;
        states.heroMovementStates.Add(dashUp);
        var ground = MoveState<GroundMovementState>(hero, skeleton, "run");
        ground.walking = new AudioClip("step");
        states.heroMovementStates.Add(ground);
        var pushBack = MoveState<PushBackState>(hero, skeleton, "pushBack");
        pushBack.startVelocityY = 10f;
        states.heroMovementStates.Add(pushBack);
        states.heroMovementStates.Add(MoveState<DeadState>(hero, skeleton, "dead", "dying"));
        states.heroMovementStates.Add(MoveState<DanceForeverState>(hero, skeleton, "dance"));
        states.heroMovementStates.Add(MoveState<IdleForeverState>(hero, skeleton, "idle"));

        // The bare base class goes first and serves as the None action.
        states.heroActionStates.Add(hero.AddComponent<HeroActionState>());
        states.heroActionStates.Add(hero.AddComponent<IdleActionState>());
        var shooting = hero.AddComponent<ShootingState>();
        shooting.aimPivotBone = aimBone.GetComponent<SkeletonUtilityBone>();
        shooting.bullet = heroBullet;
        shooting.spawnPoint = gunSpawn;
        shooting.gunAnim = "gunAim";
        // The gun animation plays on track 2 and actions play on track 3, so the two can run at
        // the same time.
        shooting.gunTrackNumber = 2;
        states.heroActionStates.Add(shooting);
        var thrower = hero.AddComponent<GrenadeThrowState>();
        thrower.grenade = grenade;
        thrower.spawnPoint = grenadeSpawn;
        thrower.acitonAnim = "throw";
        states.heroActionStates.Add(thrower);
        states.heroActionStates.Add(hero.AddComponent<InteractState>());
        // Gives all five action states the skeleton and track 3, the base None state included.
        foreach (HeroActionState action in states.heroActionStates)
        {
            action.skeletonAnimation = skeleton;
            action.actionAnimTrackNumber = 3;
        }
        shooting.acitonAnim = "shoot";

        var heroController = hero.AddComponent<HeroController>();
        heroController.heroName = heroName;
        heroController.skeletonAnimation = skeleton;
        heroController.graphicks = graphics.transform;
        heroController.playerHitAnim = "hit";
        heroController.heroBlinkAnim = "blink";
        heroController.gunSetupAnim = "gunSetup";
        heroController.gunIdleAnim = "gunIdle";
        heroController.hitClip = new AudioClip("hit");
        return hero;
    }

    /// <summary>
    /// Adds a state of type T and sets its skeleton and animation names. It returns the state typed
    /// as T so callers can set fields that only that state has; states given one name keep the
    /// default secondAnim.
    /// </summary>
    static T MoveState<T>(GameObject hero, SkeletonAnimation skeleton, string mainAnim, string secondAnim = "") where T : HeroMoveState
    {
        var state = hero.AddComponent<T>();
        state.skeletonAnimation = skeleton;
        state.mainAnim = mainAnim;
        state.secondAnim = secondAnim;
        return state;
    }

    // The older one-player controller, on its own stretch of ground with a wall to slide down.
    static void MakePlayer()
    {
        // The Player's area lies 30 units below the level: ground from x -10 to 30 with its top at
        // y -30, and a wall at x 20 rising from -30 to -20.
        Solid("PlayerGround", 10f, -30.5f, 40f, 1f, GroundLayer);
        Solid("PlayerWall", 20f, -25f, 1f, 10f, GroundLayer);
        var playerObject = new GameObject("Player");
        playerObject.transform.position = new Vector3(0f, -30f);
        Box(playerObject, 1f, 2f, false).offset = new Vector2(0f, 1f);
        // Only GroundLayer blocks the Player, and with no layer set it stays on the default layer
        // 0.
        playerObject.AddComponent<Controller2D>().collisionMask = 1 << GroundLayer;
        GameObject graphics = Make("PlayerGraphics", 0f, -30f, 0, null, playerObject.transform);
        var player = playerObject.AddComponent<Player>();
        player.graphicks = graphics.transform;
        player.skeletonAnimation = graphics.AddComponent<SkeletonAnimation>();
        player.skeletonAnimation.skeletonDataAsset = playerSkeleton;
        player.skeletonGhost = graphics.AddComponent<SkeletonGhost>();
        // Its bullets hurt enemies but use mask 256, the ground layer only.
        player.bullet = Bullet("PlayerBullet", false, true, 1 << GroundLayer);
        // The spawn is 1 unit ahead of and 1.2 units above the Player's feet at (0, -30), matching
        // the heroes' gun height.
        player.spawnPoint = Make("PlayerSpawn", 1f, -28.8f, 0, null, graphics.transform).transform;
        player.wallJumpClimb = new Vector2(7.5f, 16f);
        player.wallJumpOff = new Vector2(8.5f, 7f);
        player.wallLeap = new Vector2(18f, 17f);
    }

    static void MakeDemonicDoors(float x)
    {
        // The doors are a 3 by 4 trigger at (x, 2), reaching from the ground to y 4.
        GameObject doorsObject = Make("DemonicDoors", x, 2f, PropLayer, true);
        doorsObject.GetComponent<BoxCollider2D>().size = new Vector2(3f, 4f);
        var doors = doorsObject.AddComponent<DemonicDoors>();
        doors.doorSprites = new DoorSprites { closed = new Sprite("doorsClosed"), open = new Sprite("doorsOpen") };
        var eyeSprites = new EyeSprites { closed = new Sprite("eyeClosed") };
        var eyes = new GameObject[4];
        // The four eyes are spaced one unit apart starting at x - 1.5: at x = 86 they sit at 84.5,
        // 85.5, 86.5 and 87.5, at a height of 4.5.
        for (int i = 0; i < eyes.Length; i++)
        {
            eyes[i] = Make("Eye " + i, x - 1.5f + i, 4.5f, PropLayer, null, doorsObject.transform);
            var eye = eyes[i].AddComponent<DemonicEye>();
            // All eyes share one EyeSprites with only closed set, which is the only sprite
            // DemonicEye.Update shows.
            eye.eyeSprites = eyeSprites;
            // Closed, as if the bosses were beaten.
            eye.state = EyeState.closed;
        }
        // Index order sets the roles: 0 is bat, 1 slag, 2 monkey and 3 boss.
        doors.eyes = new Eyes { bat = eyes[0], slag = eyes[1], monkey = eyes[2], boss = eyes[3] };
        doors.activeSprite = Make("ActiveSprite", x, 2f, PropLayer, null, doorsObject.transform);
        doors.promptText = new GameObject("Prompt").AddComponent<Text>();
    }

    /// <summary>
    /// Every bullet made here has speed 30, lifetime 1 and no gravity. The flags choose whom it
    /// hurts, and mask is passed on as its collisionMask.
    /// </summary>
    static GameObject Bullet(string name, bool damageHeroes, bool damageEnemies, int mask)
    {
        GameObject bullet = Prefab(name, ProjectileLayer);
        bullet.AddComponent<Rigidbody2D>().gravityScale = 0f;
        var mover = bullet.AddComponent<BuletMover>();
        mover.speed = 30f;
        mover.bulletLifeTime = 1f;
        mover.damageHeroes = damageHeroes;
        mover.damageEnemies = damageEnemies;
        mover.explosion = explosion;
        mover.collisionMask = mask;
        return bullet;
    }

    /// <summary>
    /// Unlike a bullet, the grenade keeps gravity and has a solid 0.4 box. Its mover gets speeds 8
    /// and 6, lifetime 3, and the explosion and damager prefabs. GrenadeThrowState sends it the
    /// facing and velocity after Instantiate.
    /// </summary>
    static GameObject Grenade(GameObject damager)
    {
        GameObject thrown = Prefab("Grenade", ProjectileLayer);
        Box(thrown, 0.4f, 0.4f, false);
        thrown.AddComponent<Rigidbody2D>();
        var mover = thrown.AddComponent<GrenadeMover>();
        mover.speedX = 8f;
        mover.speedY = 6f;
        mover.grenadeLifeTime = 3f;
        mover.explosion = explosion;
        mover.expDamager = damager;
        return thrown;
    }

    /// <summary>
    /// Effects are layer-0 prefabs with an empty sprite renderer.
    /// </summary>
    static GameObject Effect(string name)
    {
        GameObject effect = Prefab(name, 0);
        effect.AddComponent<SpriteRenderer>();
        return effect;
    }

    /// <summary>
    /// isPrefab marks the templates that GunTurret and GrenadeThrowState hand to Instantiate.
    /// </summary>
    static GameObject Prefab(string name, int layer)
    {
        return new GameObject(name) { isPrefab = true, layer = layer };
    }

    /// <summary>
    /// x and y give the centre, and the size replaces Make's 1 by 1 box.
    /// </summary>
    static void Solid(string name, float x, float y, float width, float height, int layer)
    {
        Make(name, x, y, layer, false).GetComponent<BoxCollider2D>().size = new Vector2(width, height);
    }

    // An object with a sprite, and a box collider unless trigger is null.
    static GameObject Make(string name, float x, float y, int layer, bool? trigger = null, Transform parent = null)
    {
        var made = new GameObject(name) { layer = layer };
        // Position is set in world space, so a child ends up at (x, y) wherever its parent is.
        made.transform.SetParent(parent);
        made.transform.position = new Vector3(x, y);
        made.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        // null gives no collider, false a solid box and true a trigger. Each box is 1 by 1 until
        // the caller resizes it.
        if (trigger != null)
        {
            Box(made, 1f, 1f, trigger.Value);
        }
        return made;
    }

    /// <summary>
    /// Returns the collider so callers can set its offset or size afterwards.
    /// </summary>
    static BoxCollider2D Box(GameObject owner, float width, float height, bool trigger)
    {
        var box = owner.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }
}
