/*
 * The level scene, one builder for every levelID: the player rig exactly as the scripts look it
 * up, the camera, the managers, the in-game UI and a course. Levels share one course that holds
 * every level object; the Tutorial has its own short course that is played with the taught
 * swipes alone, in the order the tutorial teaches them.
 */
using System.Collections.Generic;
using System.Linq;
using MUI;
using PribeNex;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class Level
{
    public static void LayerMatrix()
    {
        // Zone and Item ignore the default, Ground, Enemy, Zone, Item and Projectile layers. That
        // leaves only Player and PlayerTrigger able to touch zones and items.
        foreach (int layer in new[] { 0, Layers.Ground, Layers.Enemy, Layers.Zone, Layers.Item, Layers.Projectile })
        {
            Physics.IgnoreLayerCollision(Layers.Zone, layer);
            Physics.IgnoreLayerCollision(Layers.Item, layer);
        }
        // With Player ignoring Player, the ground trigger, pet and Y detector, which all sit on
        // the Player layer, never hit the player's body.
        Physics.IgnoreLayerCollision(Layers.Player, Layers.Player);
        // Flower shots pass through enemies, including the flower that fires them, and through
        // each other.
        Physics.IgnoreLayerCollision(Layers.Projectile, Layers.Enemy);
        Physics.IgnoreLayerCollision(Layers.Projectile, Layers.Projectile);
        // The player's MainTrigger has a layer of its own, so a flower's shot meets the body alone.
        Physics.IgnoreLayerCollision(Layers.PlayerTrigger, Layers.Player);
        Physics.IgnoreLayerCollision(Layers.PlayerTrigger, Layers.Projectile);
    }

    public static void Create(Scenario scenario)
    {
        // The canvas is made first because Ui parents the game UI and the fade under it.
        var canvas = Canvas();
        Player();
        var camera = Go("Camera", null, 0f, 3f);
        // Go always puts z at 0, so the camera's position is set again to move it back to -10.
        camera.transform.localPosition = new Vector3(0f, 3f, -10f);
        camera.Add<CameraStateIdle>(s => s.stateID = "Idle");
        camera.Add<CameraStateMovement>(s => s.stateID = "Movement");
        camera.Add<CameraController>();
        Go("Shake", camera).Add<CameraShake>();
        Go("SwipeDetector").Add<SwipeDetector>();
        Go("SesionStats").Add<SesionStats>();
        Go("SesionManager").Add<SesionManager>();
        var detector = Go("PlayerYLevelDetector", layer: Layers.Player);
        Box(detector, 0.5f, 0.5f, true);
        detector.Add<PlayerYLevelDetector>();
        Puller();
        Ui(canvas);
        // The course is chosen by an exact match on the levelID "Tutorial". totalDiamonds sets how
        // many diamonds the course places.
        if (scenario.levelID == "Tutorial") TutorialCourse(scenario.totalDiamonds);
        else Course(scenario.totalDiamonds);
    }

    static void Player()
    {
        var root = Go("PlayerRoot");
        var player = Go("Player", root, tag: "Player", layer: Layers.Player);
        player.Add<CharacterController>(c => { c.height = 2f; c.radius = 0.5f; c.center = new Vector3(0f, 1f, 0f); });
        var avatar = Go("Avatar", player);
        Anim(avatar, "Init 1 OnInitAnimationDone, Attack 0.8 OnAttackDone, JumpStart 0.3 AllowToCancelJump, Jump 0.3 AllowToCancelJump, JumpEnd 0.2, Idle=False* 0.4 FootStep");
        avatar.Add<PlayerAnimationEvents>();
        Go("SJ010", avatar).Add<Renderer>(r => r.enabled = false);
        Go("TrailA", Go("Trails", avatar));
        Go("headPoint", Go("ImportandPoints", player), 0f, 2.1f);
        var main = Go("MainTrigger", player, layer: Layers.PlayerTrigger);
        // The box is 1.3 wide and centered at y 1, so it covers the body from 0.1 to 1.9.
        main.Add<BoxCollider>(b => { b.isTrigger = true; b.size = new Vector3(1.3f, 1.8f, 2f); b.center = new Vector3(0f, 1f, 0f); });
        main.Add<MainTrigger>();
        Particles(player, "Fx_StarLoop");
        Particles(player, "fxGlow").gameObject.SetActive(false);
        // At y -0.1 with a 0.2-high box centered 0.1 above its pivot, this trigger spans -0.1 to
        // 0.1 and straddles the player's feet.
        var ground = Go("GroundTrigger", player, 0f, -0.1f, layer: Layers.Player);
        Box(ground, 0.9f, 0.2f, true);
        var shadow = Go("PlayerShadow", root);
        shadow.Add<SpriteRenderer>();
        Go("StartPoint", root, 0f, 1f);

        player.Add<StateInit>(s => s.stateID = "Init");
        // The GroundTrigger component is created on the ground object inside this lambda. The mask
        // 1 << 8 (256) checks the Ground layer alone.
        player.Add<StateMovement>(s => { s.stateID = "Movement"; s.groundCheckerMask = 1 << Layers.Ground; s.groundTrigger = ground.Add<GroundTrigger>(); });
        player.Add<StateKilled>(s => s.stateID = "Killed");
        player.Add<StateTeleporting>(s => s.stateID = "Teleporting");
        player.Add<StateFinished>(s => s.stateID = "Finished");
        player.Add<PlayerManager>();
        // Dizzy is created before the lambda below, because the lambda adds components to it.
        var dizzy = Go("Dizzy", player, 0f, 2.3f);
        player.Add<PlayerFxController>(f =>
        {
            f.dizzyFx = dizzy.Add<DizzyFx>(d => { d.angle = Vector3.up; d.particles = Particles(dizzy, "Stars"); });
            f.shadow = shadow.transform;
            f.shadowAnimator = Anim(shadow, "visible=True 0.2, visible=False 0.2");
            f.jumpFxSpawnPoints = new[] { Go("JumpFxLeft", player, -0.5f).transform, Go("JumpFxRight", player, 0.5f).transform, Go("JumpFxFeet", player).transform };
            f.groundMask = 1 << Layers.Ground;
            f.swordFx = Particles(player, "SwordFx");
            f.stars = Particles(player, "Stars");
            f.trailAPrefab = Prefabs.trail;
        });
        // The pet is a child of the root, not the player. It starts where SlotA sits, 1 to the
        // left and 2.5 up.
        var pet = Go("Pet", root, -1f, 2.5f, layer: Layers.Player);
        Box(pet, 0.6f, 0.6f, true);
        pet.Add<Collector>(c => c.type = Collector.CollectorType.Pet);
        player.Add<PetController>(p =>
        {
            p.petTransform = pet.transform;
            p.slotA = Go("SlotA", player, -1f, 2.5f).transform;
            p.slotB = Go("SlotB", player, 1f, 2.5f).transform;
            p.eyeTarget = Go("Eye", pet).transform;
            // StateMovement was added earlier, so GetComponent finds it. Adding PetController
            // before it would leave this field null.
            p.player = player.GetComponent<StateMovement>();
        });
        player.Add<Collector>(c => c.type = Collector.CollectorType.Player);
    }

    static void Puller()
    {
        var puller = Go("Puller", null, 0f, -50f);
        // Each pool is a child named after its FxType and takes its prefabs from the dictionaries
        // that Prefabs.Create fills for every FxType, so Create must run first, as Host.Start
        // does. Each pool holds 3.
        SimplePull Pool(FxType type) => Go(type.ToString(), puller).Add<SimplePull>(p =>
        {
            p.highPrefab = Prefabs.effects[type];
            p.lowPrefab = Prefabs.lowEffects[type];
            p.pullCapacity = 3;
        });
        puller.Add<Puller>(p =>
        {
            p.pullDiamondFx = Pool(FxType.diamondSmall_collect);
            p.pullPortalGetIn = Pool(FxType.portal_GetIn);
            p.pullHitGroundBats = Pool(FxType.hitGroundBats);
            p.pullJumpLong = Pool(FxType.jumpLongFx);
            p.pullJumpStart = Pool(FxType.jumpStartFx);
            p.pullJumpFx = Pool(FxType.jumpFx);
            p.pullBloodSplashFx = Pool(FxType.bloodSplashFx);
            p.pullBloodFountainFx = Pool(FxType.bloodFountainFx);
            p.pullHitCellingFx = Pool(FxType.hitCellingFx);
            p.pullKeyCollected = Pool(FxType.keyCollectedFx);
            p.pullDestroyPlatform = Pool(FxType.destroyPlatform);
            p.pullGemGreen = Pool(FxType.gemGreenBig);
        });
    }

    static void Ui(GameObject canvas)
    {
        var ui = Go("GameUI", canvas);
        var empty = Go("UIPanelEmpty", ui);
        empty.Add<CanvasGroup>();
        var hud = Go("UIPanelGamePlay", ui);
        hud.Add<CanvasGroup>();
        var time = Go("Time", hud);
        var gameplay = hud.Add<UIPanelGamePlay>(p =>
        {
            p.keyCounter = Label(hud, "KeyCounter");
            p.diamondLabel = Label(hud, "DiamondLabel");
            p.timeContainer = time;
            p.timeLabel = Label(time, "TimeLabel");
            p.iconPrefab = Prefabs.collectedIcon;
            p.iconSpawnPoint = Go("IconSpawn", hud).transform;
            // The target, sprite and icon-animator arrays are built in the same order, diamond
            // then key.
            p.iconTargets = new[] { Go("DiamondTarget", hud).transform, Go("KeyTarget", hud).transform };
            p.iconSprites = new[] { Sprite("Diamond"), Sprite("Key") };
            p.colectableIconAnimations = new[] { Anim(Go("DiamondIcon", hud), "collected 0.3", true), Anim(Go("KeyIcon", hud), "collected 0.3", true) };
            p.screenBlood = new List<Animator> { Anim(Go("BloodA", hud), "Blood 1", true), Anim(Go("BloodB", hud), "Blood 1", true) };
        });
        var fps = Go("FPS", hud);
        fps.Add<HUDFPS>(h => h.label = Label(fps, "Label"));
        ui.Add<UIGamePlayManager>(m =>
        {
            m.fade = Fade(canvas);
            // Both panels are listed here, and the empty one is shown by default.
            m.ViewReferences = new MBaseView[] { empty.Add<UIPanelEmpty>(), gameplay };
            m.defaultPanel = UIGamePlayManagerType.Empty;
        });
    }

    static GameObject Block(string name, float x0, float x1, float y0, float y1, string tag = "_grass")
    {
        // The pivot sits at the bottom center. Ground from -25 to 130 and -1 to 0 gets pivot
        // (52.5, -1) and a 155 by 1 box. A null tag leaves the default tag.
        var g = Go(name, null, (x0 + x1) / 2f, y0, tag, Layers.Ground);
        Box(g, x1 - x0, y1 - y0);
        return g;
    }

    static GameObject Zone(string name, float x, float width, string tag = null, float y = -2f, float height = 20f)
    {
        // With the default y and height, the trigger is a column from -2 to 18, so anything
        // crossing that x passes through it.
        var g = Go(name, null, x, y, tag, Layers.Zone);
        Box(g, width, height, true);
        return g;
    }

    static void Activator(string name, float x, float width, GameObject target)
    {
        Zone(name, x, width).Add<Activator>(a => a.objectToActivate = target);
    }

    static void Diamonds(int count, float x0, float dx)
    {
        // Places each diamond at x0 + i*dx and y 0.5: count 3 from 3 step 1.5 gives 3, 4.5 and 6.
        // A count of 0 or less places none. Each call builds a new object through Prefabs.Item.
        for (int i = 0; i < count; i++) Prefabs.Item("Diamond", CollectableItemType.blue_diamond, FxType.diamondSmall_collect).transform.position = new Vector3(x0 + i * dx, 0.5f, 0f);
    }

    static GameObject Bug(float x, float y)
    {
        var bug = Go("EnemyBug", null, x, y, "Enemy", Layers.Enemy);
        bug.Add<CharacterController>(c => { c.height = 1f; c.radius = 0.4f; c.center = new Vector3(0f, 0.5f, 0f); });
        // The audio source is made first so EnemyBug can take both the source and its clip. Its
        // patrol distances are -1 and 1.
        var step = bug.Add<AudioSource>(a => a.clip = Clip("BugStep"));
        bug.Add<EnemyBug>(b => { b.type = E_EnemyType.LazyBug; b.maxLeftDistance = -1f; b.maxRightDistance = 1f; b.foodStep = step; b.foodStepClips = new[] { step.clip }; });
        return bug;
    }

    static void Course(int diamonds)
    {
        Block("Ground", -25f, 130f, -1f, 0f);
        // The pit runs from 130 to 133 with a floor at -9 to -8. The kill zone, centered at 131.5
        // and 3 wide, spans the pit's width from -6 to -4, below the ground's top.
        Block("PitFloor", 130f, 133f, -9f, -8f);
        Zone("KillZone", 131.5f, 3f, "KillZone", -6f, 2f);
        Block("GroundAfterPit", 133f, 150f, -1f, 0f, "_rock");
        // The slot at -5.5 to -4.5 and the low ground topping out at -3 drop the course below the
        // main ground for the finish.
        Block("Slot", 150f, 151.6f, -5.5f, -4.5f);
        Block("LowGround", 151.6f, 175f, -4f, -3f);
        Block("Wall", -9f, -8f, 0f, 10f, "Wall");
        // A null tag leaves this block on the default tag, unlike the other blocks.
        Block("Ceiling", -5f, -3f, 3.2f, 3.7f, null).Add<DestructablePlatform>(d => d._collectableItem = CollectableItemType.GEM_50);

        Go("HQ_Decor", null, 8f, 4f, "HQ");
        Go("QualityDecor", null, 10f, 4f).Add<QualityProfiledObject>();
        var fireflies = Go("Fireflies", null, 12f, 2f);
        fireflies.Add<ParticleSystem>();
        fireflies.Add<QualityProfiledParticles>(q => { q.lowEmision = 5; q.highEmision = 20; });
        var grass = Go("Grass", null, 6f, 0f);
        Anim(grass, "Loop* 1");
        grass.Add<AnimationRandomizer>();
        var debug = Go("DebugTrail", null, 0f, 1f);
        debug.Add<TrailRenderer>();
        debug.Add<DebugTrail>(d => d.colors = new[] { Color.red, Color.green, Color.blue });

        Diamonds(diamonds, 3f, 1.5f);
        Prefabs.Item("Key", CollectableItemType.item_key, FxType.keyCollectedFx).transform.position = new Vector3(16f, 2.6f, 0f);
        Zone("CameraTrigger", 20f, 1f, "CameraTrigger").Add<CameraTrigger>(c => c.target = new CameraLerpData { yValue = 5f, zValue = -12f, lerpTime = 1f });
        Zone("Dialog", 24f, 1f, "Dialog").Add<InGameDialog>(d => { d.dialog = new List<string> { "_DIALOG_01", "_DIALOG_02", string.Empty }; d.localized = true; });

        var mushroom = Go("Mushroom", null, 33f, 0f, "Mushroom", Layers.Ground);
        Box(mushroom, 2.5f, 0.8f);
        mushroom.Add<Mushroom>(m => { m.anim = Anim(mushroom, "MashroomJump 0.3"); m.sparks = Particles(mushroom, "Sparks"); m.glow = Particles(mushroom, "Glow"); m.jumpEnergy = 40f; });

        var gems = Go("GemSet", null, 40f, 4f);
        // Gem offsets are i - 2, which puts the three gems at -1, 0 and 1 from the set. Each
        // starts in its looping clip.
        var gemAnimators = Enumerable.Range(1, 3).Select(i => Anim(Go("Gem " + i, gems, i - 2f), "loopB* 0.5", play: "loopB")).ToArray();
        gems.Add<GemSet>(g => g.gems = gemAnimators);
        Activator("GemZone", 40f, 10f, gems);
        Activator("BugZone", 47f, 10f, Bug(43f, 0f));

        var flower = Go("EnemyFlower", null, 62f, 0f, "Enemy", Layers.Enemy);
        Box(flower, 1f, 1.5f);
        Clips<Animation>(flower, "shoot 0.6 SpawnProjectile, idle* 1, attack01 0.5");
        var spawn = Go("ProjectileSpawn", flower, -1.2f, 0.8f);
        spawn.transform.localEulerAngles = new Vector3(0f, -90f, 0f);
        flower.Add<EnemyFlower>(f =>
        {
            f.type = E_EnemyType.PoisonFlower;
            f.groundBloodSplaters = Prefabs.config.FX_groundBlood;
            f.shootFx = Particles(flower, "ShootFx");
            f.projectile = Prefabs.projectile;
            f.projectileSpawnPoint = spawn.transform;
            f.spawnSource = flower.Add<AudioSource>(a => a.clip = Clip("FlowerSpawn"));
        });
        Activator("FlowerZone", 62f, 12f, flower);

        // PortalB is built first because PortalA needs it as its link. PortalB has no link and is
        // unlocked; PortalA is locked.
        Portal("PortalA", 70f, true, Portal("PortalB", 84f, false, null));
        var pipeIn = Pipe("PipeIn", 90f, 0f, 0f);
        var pipeOut = Pipe("PipeOut", 120f, 2f, 0.3f);
        // Each pipe needs the other as its link, so the links are set after both exist.
        pipeIn.link = pipeOut;
        pipeOut.link = pipeIn;

        var block = Go("MovingBlock", null, 148.5f, 2f, "MovingObject", Layers.Ground);
        Box(block, 1.5f, 1.5f);
        // The Rigidbody is added inside the lambda so MovingBlock gets it as its rigid field.
        block.Add<MovingBlock>(m => m.rigid = block.Add<Rigidbody>());
        // Spans -3 to 1 at x 160, standing on the low ground, whose top is -3.
        Zone("FinishLevel", 160f, 1f, "FinishLevel", -3f, 4f);
    }

    static Portal Portal(string name, float x, bool locked, Portal link)
    {
        // A 1-wide trigger from 0 to 3, from the ground's top up to head height.
        var g = Zone(name, x, 1f, "Portal", 0f, 3f);
        return g.Add<Portal>(p =>
        {
            p.link = link;
            p.optimalCameraY = 3f;
            p.isLocked = locked;
            p.particleA = Particles(g, "ParticleA");
            p.particleB = Particles(g, "ParticleB");
            p.particleC = Particles(g, "ParticleC");
            p.groundGlow = Go("GroundGlow", g).Add<SpriteRenderer>();
            p.lockedIcon = Go("LockedIcon", g).Add<SpriteRenderer>(s => s.enabled = false);
            p.anim = Anim(g, "GetIn 0.5, CantGetIn 0.5");
        });
    }

    static Pipe Pipe(string name, float x, float spawnX, float fxDelay)
    {
        var g = Zone(name, x, 1.5f, "Pipe", 0f, 2f);
        // The spawn point sits 2 up, shifted sideways by spawnX, relative to the pipe.
        var spawn = Go("SpawnPoint", g, spawnX, 2f);
        return g.Add<Pipe>(p =>
        {
            p.optimalCameraY = 3f;
            p.style = g.Add<PipeStyle>(s => { s.spawnPoint = spawn.transform; s.fx = Particles(g, "Fx"); s.fxDelay = fxDelay; });
        });
    }

    /// <summary>
    /// Jump a rock, jump up a ledge, turn at its wall, attack the bug left on the ledge, jump the
    /// rock again and jump up the step at the far left, where the finish is. Each thin trigger lies
    /// where the run to the right passes over it in the air, so it fires only on the way back.
    /// </summary>
    static void TutorialCourse(int diamonds)
    {
        Block("Ground", -6f, 60f, -1f, 0f);
        // The step rises from the ground's top at 0 up to 4, and the finish zone stands on top of
        // it at -15.
        Block("Step", -25f, -6f, -1f, 4f);
        Block("Rock", 17f, 18f, 0f, 1.5f, "_rock");
        // The ledge spans 33 to 52 with its top at 2. The wall at 52 to 53 closes its right end,
        // and the bug starts at its left edge, at 33.5.
        Block("Ledge", 33f, 52f, 0f, 2f, "_rock");
        Block("LedgeWall", 52f, 53f, 0f, 12f, "Wall");
        Diamonds(diamonds, 3f, 1.5f);
        Bug(33.5f, 2f);
        var steps = new Dictionary<E_TutorialStep, (float x, float y, float width, float height)>
        {
            { E_TutorialStep.stepA, (1f, -2f, 1f, 20f) },
            { E_TutorialStep.stepJump1, (14f, -2f, 1f, 20f) },
            { E_TutorialStep.stepJump2, (29.45f, -2f, 1f, 20f) },
            { E_TutorialStep.stepChangeDirection, (46f, -2f, 1f, 20f) },
            { E_TutorialStep.stepAttack, (34.6f, 2f, 0.8f, 0.5f) },
            { E_TutorialStep.stepJump3, (20f, 0f, 1f, 0.5f) },
            { E_TutorialStep.stepJump4, (-1.5f, 0f, 1f, 0.5f) },
        };
        foreach (var step in steps)
            Zone("Tutorial_" + step.Key, step.Value.x, step.Value.width, "Tutorial", step.Value.y, step.Value.height).Add<TutorialTrigger>(t => t.triggerType = step.Key);
        Go("TutorialManager").Add<TutorialManager>();
        Zone("FinishLevel", -15f, 1f, "FinishLevel", 4f, 4f);
    }
}
