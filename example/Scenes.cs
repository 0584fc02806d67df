/*
 * Registers a builder for each scene name and, when the engine loads a scene, creates its objects
 * with their components, field values and cross-links, using blank sprites for the art. Init
 * builds the Game hierarchy: the scene and fight scripts, a canvas with menu panels, HUD bars and
 * win trackers, a sound bank, and an inactive Prefabs holder with the blood effect and one fighter
 * for each input kind. Both arena builders share Manager for the time manager, scene input, ground
 * and camera, and the menu builders lay out labels and selectors. Child does the naming,
 * parenting, layering and placing for all of them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds each scene that the game loads by name, as the scene and its prefabs would hold it: the
/// game's own components with their inspector values and links, blank sprites for the art.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// One frame of 1/60 s, about 0.0167; Program passes it to Engine.Frame for each frame it runs.
    /// </summary>
    public const float Frame = 1.0f / 60.0f;

    public static void Register()
    {
        // These names must be the ones passed to Engine.Load or SceneManager.LoadScene, since
        // loading calls the builder stored under that name.
        Engine.AddScene("Init", Init);
        Engine.AddScene("Menu", Menu);
        Engine.AddScene("MapSelector", MapSelector);
        Engine.AddScene("HowToPlay", HowToPlay);
        Engine.AddScene("Arena", Arena);
        Engine.AddScene("ArenaFootball", ArenaFootball);
        Engine.AddScene("Quit", Quit);
    }

    static GameObject Child(string name, GameObject parent, float x = 0, float y = 0, int layer = 0)
    {
        GameObject g = new GameObject(name);
        g.layer = layer;
        if (parent != null)
        {
            // worldPositionStays is false and localPosition is set afterwards, so x and y are
            // relative to the parent; with a null parent the object is a root at world (x, y).
            g.transform.SetParent(parent.transform, false);
        }
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Child(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Picture(string name, GameObject parent, float x = 0)
    {
        Image picture = Child(name, parent, x).AddComponent<Image>();
        // The sprite takes the object's name, which is what PrintScreen shows after the fill
        // amount.
        picture.sprite = new Sprite(name);
        return picture;
    }

    static void Camera()
    {
        // Every scene builder adds its own camera, since a scene load destroys the root objects
        // that are not kept.
        new GameObject("Main Camera").AddComponent<Camera>();
    }

    /* Ground tiles on layer 9, one a unit along the floor. */
    static void Ground()
    {
        GameObject ground = new GameObject("Ground");
        for (int x = -10; x <= 10; x++)
        {
            // Twenty-one tiles, x from -10 to 10 at y -1; layer 9 is the one bit that each
            // fighter's GroundChecker mask 1 << 9 tests.
            Child("Tile" + x, ground, x, -1, 9).AddComponent<Collider2D>();
        }
    }

    /* What lives through every scene, and a loader that sends the game to the menu. */
    public static void Init()
    {
        GameObject game = new GameObject("Game");
        game.AddComponent<PersistThroughScenes>();

        GameObject holder = Child("Scene", game);
        SceneScript scene = holder.AddComponent<SceneScript>();
        FightScript fight = holder.AddComponent<FightScript>();
        scene.fight = fight;
        fight.scene = scene;

        GameObject canvas = Child("Canvas", game);
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<CameraFetcher>();
        MenuOverlayScript menu = canvas.AddComponent<MenuOverlayScript>();
        scene.menu_controller = menu;

        // The menu script holds the pause, win, round start and round end panels, each a canvas
        // child with its labels wired in.
        menu.PauseScreen = Child("PauseScreen", canvas).AddComponent<PauseScreenController>();
        menu.PauseScreen.pause_text = Label("Text", menu.PauseScreen.gameObject);
        menu.WinScreen = Child("WinScreen", canvas).AddComponent<WinScreenController>();
        menu.WinScreen.WinText = Label("WinText", menu.WinScreen.gameObject);
        menu.WinScreen.WinShadow = Label("WinShadow", menu.WinScreen.gameObject);
        menu.RoundStartPanel = Child("RoundStartPanel", canvas).AddComponent<RoundStartPanelController>();
        menu.RoundStartPanel.round_panels = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // round_panels[i] is the label "Round i+1", so index 0 shows "Round 1".
            menu.RoundStartPanel.round_panels[i] = Label("Round" + (i + 1), menu.RoundStartPanel.gameObject, "Round " + (i + 1)).gameObject;
        }
        menu.RoundEndPanel = Child("RoundEndPanel", canvas).AddComponent<RoundEndPanelController>();
        menu.RoundEndPanel.primary = Label("Primary", menu.RoundEndPanel.gameObject);
        menu.RoundEndPanel.shadow = Label("Shadow", menu.RoundEndPanel.gameObject);

        GameObject fader = Child("Fader", canvas);
        fader.AddComponent<RawImage>();
        scene.fader = fader.AddComponent<FadeController>();

        GameObject prefabs = Child("Prefabs", game);
        // Deactivated at once, so the win token, the blood and the four fighters placed under it
        // never start or update while they stay there.
        prefabs.SetActive(false);
        GameObject token = Child("WinToken", prefabs);
        token.AddComponent<Image>();

        // Both trackers use the same token object; the one at (6, 4) differs from the one at (-6,
        // 4) only by separation -1 instead of 1 and by expandLeft.
        scene.win_tracker_1 = Child("WinTracker1", canvas, -6, 4).AddComponent<WinTracker>();
        scene.win_tracker_1.win_token = token;
        scene.win_tracker_1.separation = 1;
        scene.win_tracker_2 = Child("WinTracker2", canvas, 6, 4).AddComponent<WinTracker>();
        scene.win_tracker_2.win_token = token;
        scene.win_tracker_2.separation = -1;
        scene.win_tracker_2.expandLeft = true;

        // Bar creates all four inactive: the health bars with a HealthTracker, the mana bars with
        // a ManaTracker.
        scene.P1HealthBar = Bar("P1HealthBar", canvas, true);
        scene.P2HealthBar = Bar("P2HealthBar", canvas, true);
        scene.P1ManaBar = Bar("P1ManaBar", canvas, false);
        scene.P2ManaBar = Bar("P2ManaBar", canvas, false);

        GameObject bank_object = Child("SoundBank", game);
        SoundBankScript bank = bank_object.AddComponent<SoundBankScript>();
        bank.GlobalCooldown = 2;
        // Ten voice sets, five kinds for each player, each built by Voices as three AudioSources
        // plus an AudioFetcher.
        bank.p1_curses = Voices("P1Curses", bank_object);
        bank.p1_taunts = Voices("P1Taunts", bank_object);
        bank.p1_grunts = Voices("P1Grunts", bank_object);
        bank.p1_struggles = Voices("P1Struggles", bank_object);
        bank.p1_hats = Voices("P1Hats", bank_object);
        bank.p2_curses = Voices("P2Curses", bank_object);
        bank.p2_taunts = Voices("P2Taunts", bank_object);
        bank.p2_grunts = Voices("P2Grunts", bank_object);
        bank.p2_struggles = Voices("P2Struggles", bank_object);
        bank.p2_hats = Voices("P2Hats", bank_object);

        GameObject blood = Child("Blood", prefabs);
        blood.AddComponent<ParticleSystem>();
        // The blood effect sits under Prefabs and is handed to the head Bleeder of every fighter.
        blood.AddComponent<KillTimer>();

        // Player1 is the only index 1 fighter; the other three share index 2, and so the right
        // side's layers 14 to 17, and differ only in input and alias.
        scene.Player1 = Fighter("Player1", 1, "Player 1", "pad", blood, prefabs);
        scene.Player2 = Fighter("Player2", 2, "Player 2", "pad", blood, prefabs);
        scene.Player2_AI = Fighter("Player2_AI", 2, "Computer", "ai", blood, prefabs);
        scene.Sandbag = Fighter("Sandbag", 2, "Sandbag", "sandbag", blood, prefabs);

        ResourceScript loader = new GameObject("Loader").AddComponent<ResourceScript>();
        loader.scene = scene;
        // The loader is a root object linked to the scene script, with a cooldown of 1.0.
        loader.cooldown = 1.0f;
        Camera();
    }

    /* A HUD bar: its tracker fills its Image; hidden until a fight links it. */
    static GameObject Bar(string name, GameObject canvas, bool health)
    {
        GameObject bar = Child(name, canvas);
        Image content = bar.AddComponent<Image>();
        // The bool picks the tracker; either way the tracker's content is the bar's own Image.
        if (health)
        {
            bar.AddComponent<HealthTracker>().content = content;
        }
        else
        {
            bar.AddComponent<ManaTracker>().content = content;
        }
        bar.SetActive(false);
        return bar;
    }

    static AudioFetcher Voices(string name, GameObject bank)
    {
        GameObject voices = Child(name, bank);
        for (int i = 0; i < 3; i++)
        {
            voices.AddComponent<AudioSource>();
        }
        return voices.AddComponent<AudioFetcher>();
    }

    /// <summary>
    /// A fighter prefab: index 1 stands on the left on layers 10 to 13, index 2 on the right on
    /// layers 14 to 17; input is "pad", "ai" or "sandbag".
    /// </summary>
    public static GameObject Fighter(string name, int index, string alias, string input, GameObject blood, GameObject parent)
    {
        // Index 2 gives layer 14 and facing -1, any other index gives layer 10 and facing 1;
        // facing mirrors the x offsets of the sword and the arms.
        bool right = index == 2;
        int layer = right ? 14 : 10;
        float facing = right ? -1 : 1;

        // Built under the given parent, here the inactive Prefabs, so the fighter does not run
        // where it is built.
        GameObject root = Child(name, parent);
        PlayerController player = root.AddComponent<PlayerController>();
        Walking walking = root.AddComponent<Walking>();
        // Walking steers the x speed towards 5 times the stick value at acceleration 20, so a full
        // stick aims at speed 5.
        walking.speed = new Vector2(5, 0);
        walking.acceleration = new Vector2(20, 0);
        Jumping jumping = root.AddComponent<Jumping>();
        jumping.speed = new Vector2(4, 0);
        jumping.acceleration = new Vector2(10, 0);
        jumping.initial_impulse = new Vector2(0, 8);
        jumping.cooldown = 0.5f;
        root.AddComponent<Crouching>();
        Stagger stagger = root.AddComponent<Stagger>();
        stagger.speed = new Vector2(6, 0);
        stagger.acceleration = new Vector2(30, 0);
        PlayerLinkingInformation info = root.AddComponent<PlayerLinkingInformation>();
        ToggleTimeSlow slow = root.AddComponent<ToggleTimeSlow>();
        slow.slowest_scale = 0.3f;
        slow.lerp_fraction = 0.1f;

        // The input kind picks the controller: "pad" reads joystick index 1 or 2, "ai" gets
        // AI_Input with the BT_Behave blackboard, and any other string, "sandbag" included, gets
        // Sakki_Input.
        if (input == "pad")
        {
            InputHandler pad = root.AddComponent<InputHandler>();
            pad.JoystickIndex = index;
            pad.trigger_speed = 0.5f;
            pad.left_stick_speed = 0.5f;
            pad.right_stick_speed = 0.5f;
        }
        else if (input == "ai")
        {
            root.AddComponent<AI_Input>().information = info;
            root.AddComponent<BT_Behave>();
        }
        else
        {
            root.AddComponent<Sakki_Input>().alias = alias;
        }

        // Layer offsets: body and limbs use the base layer, head +1, hat +2 and sword +3, giving
        // 10 to 13 on the left and 14 to 17 on the right.
        GameObject body = Child("Body", root, 0, 0, layer);
        // This Rigidbody2D becomes both the player's CenterOfWeight and info.COW.
        Rigidbody2D cow = body.AddComponent<Rigidbody2D>();
        body.AddComponent<Collider2D>();
        DangerTimeSlow danger = body.AddComponent<DangerTimeSlow>();
        danger.information = info;
        danger.starting_distance = 1;
        danger.ending_distance = 3;
        danger.final_slow_down = 0.3f;

        GameObject head = Child("Head", body, 0, 1, layer + 1);
        head.AddComponent<Rigidbody2D>();
        head.AddComponent<Collider2D>();
        head.AddComponent<BleedController>();
        head.AddComponent<Bleeder>().blood_spawner = blood;
        HitSound grunt = head.AddComponent<HitSound>();
        grunt.type = HitSound.Type.Grunt;
        grunt.VoiceActor = index;
        RotateTowards look = head.AddComponent<RotateTowards>();
        look.information = info;
        look.flipped = right;

        GameObject hat = Child("Hat", head, 0, 0.5f, layer + 2);
        hat.AddComponent<Rigidbody2D>();
        hat.AddComponent<Collider2D>();
        hat.AddComponent<FixedJoint2D>();
        hat.AddComponent<TriggerSeparator>();
        HitSound hat_sound = hat.AddComponent<HitSound>();
        hat_sound.type = HitSound.Type.Hat;
        hat_sound.VoiceActor = index;

        // x = facing puts the sword one unit to the fighter's facing side: (1, 0.5) for the left
        // fighter, (-1, 0.5) for the right.
        GameObject sword = Child("Sword", body, facing, 0.5f, layer + 3);
        Rigidbody2D sword_body = sword.AddComponent<Rigidbody2D>();
        sword.AddComponent<Collider2D>();
        Kicker kicker = sword.AddComponent<Kicker>();
        kicker.information = info;
        kicker.LaunchRight = right;
        // The kicker is added disabled; it is reached through KickInterface, which
        // PlayerController.kickPress energizes and timeIsUp disables.
        kicker.enabled = false;
        KickInterface kick = sword.AddComponent<KickInterface>();
        kick.kicker = kicker;
        sword.AddComponent<VelocityEstimator>().buffer_size = 4;
        sword.AddComponent<WeaponCollisionHandler>().damage = 10;
        ImpactAmplifier amplifier = sword.AddComponent<ImpactAmplifier>();
        amplifier.multiplier = 5;
        // 0x3C00 has bits 10 to 13 set, the left fighter's layers, and 0x3C000 has bits 14 to 17,
        // the right's, so each sword's mask holds the opposing fighter's layers.
        amplifier.target_layers = right ? 0x3C00 : 0x3C000;
        sword.AddComponent<TrailRenderer>().time = 0.5f;
        sword.AddComponent<TrailTimeScale>();
        GameObject sparks = Child("Sparks", sword);
        sparks.AddComponent<ParticleSystem>();
        sword.AddComponent<Sparkler>().sparkle = sparks.transform;

        GroundChecker feet = Child("GroundChecker", body, 0, -1).AddComponent<GroundChecker>();
        // 1 << 9 = 512 selects only layer 9, the Ground tiles; the checker itself sits one unit
        // below the body on layer 0.
        feet.ground_layer = 1 << 9;
        feet.ground_radius = 0.2f;
        feet.near_ground_radius = 0.8f;

        GameObject legs = Child("Legs", body, 0, -0.5f, layer);
        LegController leg_controller = legs.AddComponent<LegController>();
        leg_controller.LegsAnimator = legs.AddComponent<Animator>();
        GameObject torso = Child("Torso", body, 0, 0.3f, layer);
        TorsoController torso_controller = torso.AddComponent<TorsoController>();
        torso_controller.TorsoAnimator = torso.AddComponent<Animator>();
        // The left arm sits at -0.3 times facing and the right arm at +0.3, so the arms swap sides
        // for the right-hand fighter.
        GameObject left_arm = Child("LeftArm", body, -0.3f * facing, 0.4f, layer);
        LeftArmController left_controller = left_arm.AddComponent<LeftArmController>();
        left_controller.LeftArmAnimator = left_arm.AddComponent<Animator>();
        left_controller.shoulder = left_arm.transform;
        GameObject right_arm = Child("RightArm", body, 0.3f * facing, 0.4f, layer);
        RightArmController right_controller = right_arm.AddComponent<RightArmController>();
        right_controller.Strength = 400;
        right_controller.hinge_body = right_arm.transform;
        // The right arm is given the sword's body and transform and a strength of 400.
        right_controller.moveable = sword_body;
        right_controller.knife_target = sword.transform;
        GameObject forearm = Child("Forearm", right_arm, 0.3f * facing, 0, layer);
        forearm.AddComponent<Rigidbody2D>();
        forearm.AddComponent<MimicMovement>().target = right_arm.transform;
        // floor_height -1 matches the y of the Ground tiles.
        Child("Shadow", body, 0, -1).AddComponent<ShadowController>().floor_height = -1;

        player.alias = alias;
        player.index = index;
        // Health and time slow start full: 100 of 100 and 4 of 4.
        player.MaxHealth = 100;
        player.CurrentHealth = 100;
        player.MaxTimeSlow = 4;
        player.CurrentTimeSlow = 4;
        player.time_slow = slow;
        player.CenterOfWeight = cow;
        player.GroundChecker = feet;
        player.Legs = leg_controller;
        player.RightArm = right_controller;
        player.LeftArm = left_controller;
        player.Torso = torso_controller;
        player.Kick = kick;
        // Every fighter starts in Walking, with Jumping as the skill that jumpPress switches to.
        player.CurrentSkill = walking;
        player.JumpSkill = jumping;

        // This one PlayerLinkingInformation is what the AI input (if any), DangerTimeSlow,
        // RotateTowards and Kicker were given above, so they all read this body, sword and head.
        info.COW = cow;
        info.knife = sword.transform;
        info.head = head.transform;
        return root;
    }

    public static void Menu()
    {
        GameObject menu = new GameObject("Menu");
        // Only HowToPlay and Exit carry components of their own; PvP is the event system's default
        // option.
        menu.AddComponent<MenuFlow>().sceneSearchCooldown = 1;
        GameObject pvp = Label("PvP", menu, "Player vs Player").gameObject;
        Label("PvC", menu, "Player vs Computer");
        Label("PvS", menu, "Sandbag");
        Label("Football", menu, "Football");
        Label("HowToPlay", menu, "How to play").gameObject.AddComponent<ChangeScene>();
        Label("Exit", menu, "Exit").gameObject.AddComponent<CloseGame>();

        ExtendedEventSystem events = new GameObject("EventSystem").AddComponent<ExtendedEventSystem>();
        events.default_option = pvp;
        // The selector is a root object of its own with a Rotator, and offset_x is -2.
        events.selector = new GameObject("Selector").transform;
        events.selector.gameObject.AddComponent<Rotator>();
        events.offset_x = -2;
        Camera();
    }

    public static void MapSelector()
    {
        MapSelector selector = new GameObject("MapSelector").AddComponent<MapSelector>();
        selector.ThumbnailDistance = 4;
        selector.LerpFactor = 0.2f;
        // Three map thumbnails under the selector, named Dojo, Bridge and Forest, with the same
        // ThumbnailDistance 4 and LerpFactor 0.2 as the how-to-play slides.
        selector.maps = new Image[] { Picture("Dojo", selector.gameObject), Picture("Bridge", selector.gameObject), Picture("Forest", selector.gameObject) };
        Camera();
    }

    public static void HowToPlay()
    {
        HowToPlayController slides = new GameObject("HowToPlay").AddComponent<HowToPlayController>();
        slides.ThumbnailDistance = 4;
        slides.LerpFactor = 0.2f;
        slides.slides = new Image[] { Picture("Moving", slides.gameObject), Picture("Fighting", slides.gameObject), Picture("SlowTime", slides.gameObject) };
        slides.gameObject.AddComponent<EscapeScript>();
        Camera();
    }

    public static void Quit()
    {
        // The Quit scene holds only the quit component and a camera.
        new GameObject("Quit").AddComponent<quit>();
        Camera();
    }

    static TimeManager Manager()
    {
        // Both arena builders call this, so each gets empty time toggle and bullet time lists, a
        // SceneInput object, the ground tiles and a camera.
        TimeManager manager = new GameObject("TimeManager").AddComponent<TimeManager>();
        manager.time_toggles = new List<ToggleTimeSlow>();
        manager.bullet_times = new List<DangerTimeSlow>();
        new GameObject("SceneInput").AddComponent<SceneInput>();
        Ground();
        Camera();
        return manager;
    }

    public static void Arena()
    {
        GameObject loader = new GameObject("ArenaLoader");
        ArenaLoadScript load = loader.AddComponent<ArenaLoadScript>();
        loader.AddComponent<ArenaFlowScript>();
        // A null parent makes the background a root object at the origin.
        load.bg = Picture("Background", null);
        load.manager = Manager();
        // The fighters start three units either side of the centre, at (-3, 0) and (3, 0).
        load.p1_start = new Vector2(-3, 0);
        load.p2_start = new Vector2(3, 0);

        RandomTaunter taunter = new GameObject("Crowd").AddComponent<RandomTaunter>();
        taunter.VoiceActress = 1;
        taunter.Delay = 12;
        taunter.MaxDeviation = 4;
    }

    public static void ArenaFootball()
    {
        GameObject loader = new GameObject("FootballLoader");
        FootballLoadScript load = loader.AddComponent<FootballLoadScript>();
        loader.AddComponent<RoundStartHandler>();
        load.manager = Manager();
        load.p1_start = new Vector2(-3, 0);
        load.p2_start = new Vector2(3, 0);

        GameObject panel = new GameObject("ScorePanel");
        ScorePanelControl control = panel.AddComponent<ScorePanelControl>();
        control.primary = Label("Score", panel);
        control.shadow = Label("ScoreShadow", panel);
        control.best_primary = Label("Best", panel);
        control.best_shadow = Label("BestShadow", panel);

        GameObject ball = new GameObject("Ball");
        // The ball starts three units above the centre, above the ground at y -1.
        ball.transform.position = new Vector3(0, 3, 0);
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<Collider2D>();
        BallScoreScript score = ball.AddComponent<BallScoreScript>();
        score.scoreDelayMin = 0.2f;
        score.control = control;

        // CourtEnd is a root collider at (0, -2) on layer 8, below the ground tiles at y -1.
        Child("CourtEnd", null, 0, -2, 8).AddComponent<Collider2D>();
    }
}
