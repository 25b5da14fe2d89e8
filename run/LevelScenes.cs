// The PC levels (alaska-door, alaska-cabin-01): what each Unity level scene holds. LevelBase builds the
// parts every level has (game manager and its canvases, clock, sounds, story panels, HUD with the ESC and
// item menus, the two players in their room, the views and cameras); each level's method then adds its
// furniture with the helpers below. Objects and field values only: the logic is the game's.
using bgw;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // What LevelBase built, for the level's method to add to.
    public class Level
    {
        /// <summary>
        /// The GameManager that LevelBase adds. Furniture helpers such as VentilationPipe set its
        /// fields through this.
        /// </summary>
        public GameManager manager;
        /// <summary>
        /// The HUD's UIHandle, also stored on the game manager as aUIHandle.
        /// </summary>
        public UIHandle ui;
        public ViewManager views;
        public Transform room;     // the SmallScene the players and the furniture stand in
        /// <summary>
        /// Holds copy templates such as the item box, the heal effect and the monster blood.
        /// </summary>
        public Transform prefabs;  // an inactive holder of what the scene's code copies (Instantiate)
        /// <summary>
        /// Always two entries, index 0 and 1, even in one-player mode, because LevelBase builds
        /// both players.
        /// </summary>
        public PlayerControl[] players;
    }

    // ---- the levels ----
    static void AlaskaCabin01()
    {
        // One-player level. Player 2 is still built, at (-1.5, 0). The floor's top is at 0 from x
        // -12 to 37, with walls just inside its ends at -11 and 36.
        var l = LevelBase(GameManager.Mode.onePlayer, new Vector2(0, 0), new Vector2(-1.5f, 0));
        Solid(l, "floor", -12, 37, 0, LayerMap.Ground);
        WallAt(l, "wall-left", -11);
        WallAt(l, "wall-right", 36);
        Hazard(l, "stove", -6, 6, new Vector2(4, 5));
        Oil(l, "oil-can", -3);
        OneWayGround(l, "shelf", 3, 13, 2);
        Ladder(l, "ladder", 12, 2.6f);
        HidePlace(l, "locker", 16);
        LightSwitch(l, "light-switch", 19, Thing(l, "cabin-lamp-1", 17, 3.5f, "lamp-light"), Thing(l, "cabin-lamp-2", 21, 3.5f, "lamp-light"));
        // The pipe's own floor has its top at -4, below the cabin floor. Its end walls are
        // centered at y -3 and 4 tall, so they span -5 to -1.
        Solid(l, "pipe-floor", 21, 32, -4, LayerMap.Ground);
        WallAt(l, "pipe-end-left", 20.5f, -3, 4);
        WallAt(l, "pipe-end-right", 32.5f, -3, 4);
        // Entering at x 23 puts the player inside the pipe at (23, -4). The exit gate sits at x 30
        // at the pipe's height and leads back up to (30, 0) on the cabin floor.
        VentilationPipe(l, "pipe", 23, new Vector2(23, -4), 30, new Vector2(30, 0));
        // Arrives at "arrive-from-cabin", which AlaskaDoor places at x 8. Likewise,
        // "arrive-from-door" below is where AlaskaDoor's door lands, so these names must match
        // across the two methods.
        Door(l, "door-to-outside", 33, "alaska-door", "arrive-from-cabin", GameManager.PlayerFaceTo.Right);
        Point(l, "arrive-from-door", 33);
        LevelKit(l, "music-cabin");
        l.players[0].setCanUseSeparate = true; // the double, when the scene is played by itself (a new game turns it off)
        CabinMonsters(l);
        CabinStory(l);
    }

    static void AlaskaDoor()
    {
        // Two-player level, with the players starting 1.5 apart.
        var l = LevelBase(GameManager.Mode.twoPlayer, new Vector2(0, 0), new Vector2(1.5f, 0));
        Solid(l, "floor", -7, 15, 0, LayerMap.Ground);
        WallAt(l, "wall-left", -6);
        WallAt(l, "wall-right", 14);
        Door(l, "door-to-cabin", 8, "alaska-cabin-01", "arrive-from-door", GameManager.PlayerFaceTo.Left);
        Point(l, "arrive-from-cabin", 8);
        LevelKit(l, "music-door");
        DoorHall(l);
        ChooseDoorStory(l);
    }

    // ---- what every level holds ----
    static Level LevelBase(GameManager.Mode mode, Vector2 spawn1, Vector2 spawn2)
    {
        // Order matters here. The prefabs holder exists before anything stores templates in it.
        // The cameras come before the players, which take their CameraMove. The HUD comes before
        // the players, whose hud points at l.ui.
        var l = new Level();
        Add<GameTimer>("GameTimer");
        Add<Sound>("Sound");
        l.prefabs = Page("prefabs", null).transform;

        var gm = l.manager = Add<GameManager>("GameManager");
        gm.mode = mode;
        gm.runMode = GameManager.RunMode.Real;
        // The game-over timer needs 3.
        gm.gameOverTimer = new CustumTimer { need = 3 };
        var start = Obj("StartCanvas", null, typeof(Canvas));
        var opening = start.AddComponent<Animator>();
        // "start" plays once for 1.5 s, then goes to the looping "over" state. The event at its
        // end calls StartOver, and the bridge on the same canvas targets the game manager.
        opening.AddState("start", 1.5f, false, "over");
        opening.AddState("over", 1f, true);
        opening.AddEvent("start", 1.5f, "StartOver");
        start.AddComponent<AnimatorBridgeStartCanvasOver>().Target = gm.gameObject;
        gm.StartCanvas = start;
        gm.BlackCanvas = Page("BlackCanvas", null);
        gm.BlackCanvas.AddComponent<Canvas>();
        Picture("black", gm.BlackCanvas.transform, "black");
        // "black-in" plays once for 0.5 s, then holds in "black". The StageCommand is given this
        // animator.
        var fade = gm.BlackCanvas.AddComponent<Animator>();
        fade.AddState("black-in", 0.5f, false, "black");
        fade.AddState("black", 1f, true);
        gm.aStageCommand = gm.BlackCanvas.AddComponent<StageCommand>();
        gm.aStageCommand.blackAnimator = fade;
        gm.DieCanvas = Page("DieCanvas", null);
        Label("game-over", gm.DieCanvas.transform, "GAME OVER");
        Btn("btn-ok", gm.DieCanvas.transform, "OK", gm.OKDieUI);
        gm.SaveUI = Page("SaveUI", null);
        Label("saving", gm.SaveUI.transform, "Saving...");

        // The views: the bottom camera is player 1's (the whole screen in 1P), the top one player 2's.
        l.views = Add<ViewManager>("ViewManager");
        // Each camera hides the other player's "-only" layer. The bottom camera therefore never
        // draws player 2's HUD, and the top one never draws player 1's. Layers must already have
        // named these layers, or NameToLayer gives -1.
        var down = ViewCamera("camera-down", spawn1, LayerMask.NameToLayer("player-2-only"));
        var up = ViewCamera("camera-up", spawn2, LayerMask.NameToLayer("player-1-only"));
        // Only the bottom camera gets the audio listener, the MainCamera tag and the night vision
        // effect, which starts disabled.
        down.gameObject.AddComponent<AudioListener>();
        down.tag = "MainCamera";
        gm.nightVisionEffect = down.gameObject.AddComponent<NightVisionEffect>();
        gm.nightVisionEffect.enabled = false;
        l.views.down = down;
        l.views.up = up;
        // ViewCamera has already added WellCamera and CameraMove, so these lookups find them.
        l.views.wellCameraDown = down.GetComponent<WellCamera>();
        l.views.wellCameraUp = up.GetComponent<WellCamera>();
        gm.aCameraMove = down.GetComponent<CameraMove>();

        // The story panels: shared (big), player 1's (down), player 2's (up); hidden until a story runs.
        DialogueBoxes(Obj("StoryCanvas", null, typeof(Canvas)).transform, false);

        l.ui = gm.aUIHandle = HeadUpDisplay(l);

        // The players are parented under this room.
        l.room = Add<SmallScene>("room").transform;
        l.players = new[]
        {
            Player(l, 0, spawn1, down.GetComponent<CameraMove>()),
            Player(l, 1, spawn2, up.GetComponent<CameraMove>()),
        };
        // Player 1 is both the man and the starting current player. Player 2 is the woman.
        gm.NowPlayer = gm.PlayerMan = l.players[0].gameObject;
        gm.PlayerWoman = l.players[1].gameObject;
        return l;
    }

    static Camera ViewCamera(string name, Vector2 at, int hiddenLayer)
    {
        // Only x follows the spawn point. Height 1.5 and depth -10 are fixed. The culling mask
        // clears a single bit, e.g. layer 27 leaves every layer but 27 visible.
        var cam = Add<Camera>(name);
        cam.transform.position = new Vector3(at.x, 1.5f, -10);
        cam.cullingMask = ~(1 << hiddenLayer);
        cam.gameObject.AddComponent<WellCamera>();
        cam.gameObject.AddComponent<CameraMove>();
        return cam;
    }

    // The HUD canvas: UIHandle with the item menu (hidden) and the ESC menu (hidden).
    static UIHandle HeadUpDisplay(Level l)
    {
        var canvas = Obj("UI", null, typeof(Canvas)).transform;
        // UIHandle sits on its own child object under the canvas.
        var ui = Add<UIHandle>("UIHandle", canvas);
        ui.Item = Obj("item-menu", canvas);
        ui.ItemContent = Obj("content", ui.Item.transform);
        // The item box template lives in the prefabs holder and gets its image and selection frame
        // here.
        ui.ItemBoxPrefab = Add<ItemBox>("ItemBox", l.prefabs);
        ui.ItemBoxPrefab.aImage = ui.ItemBoxPrefab.gameObject.AddComponent<Image>();
        ui.ItemBoxPrefab.ChooseBox = Picture("choose", ui.ItemBoxPrefab.transform, "item-choose");

        var esc = ui.EscapeMenu = Page("esc-menu", canvas).AddComponent<ESCMenu>();
        esc.MenuGameObject = Obj("menu", esc.transform);
        esc.MenuShower = Add<Image>("entry", esc.MenuGameObject.transform);
        // Three menu sprites in the order resume, options, main menu.
        esc.Menu = new[] { Blank("esc-resume"), Blank("esc-options"), Blank("esc-main-menu") };
        esc.Options = Page("options", esc.transform);
        Label("title", esc.Options.transform, "Options");
        // Back calls the ESC menu's BackToFirst.
        Btn("btn-back", esc.Options.transform, "Back", esc.BackToFirst);
        return ui;
    }

    // Player 1's keys are the input's defaults; player 2's the arrows and the pad's buttons.
    static PlayerControlInput Keys(int index)
    {
        // Player 1 gets an unchanged PlayerControlInput. Player 2 moves with the arrows, with
        // "down" serving both to move down and to squat. The actions map to "[0]" through "[7]".
        return index == 0 ? new PlayerControlInput() : new PlayerControlInput
        {
            LeftMove = "left", RightMove = "right", UpMove = "up", DownMove = "down", Squat = "down", Jump = "[0]",
            Survey = "[1]", Attack = "[2]", SwitchAimMode = "[3]", AddHp = "[4]", SwitchSuperJump = "[5]", Space = "[6]", Roll = "[7]",
        };
    }

    static PlayerControl Player(Level l, int index, Vector2 at, CameraMove cameraMove)
    {
        var go = Obj("Player-" + (index + 1), l.room);
        // Index 0 goes on player1's layer; any other index goes on player2's.
        go.layer = index == 0 ? LayerMap.player1 : LayerMap.player2;
        go.transform.position = at;
        var body = go.AddComponent<Rigidbody2D>();
        body.mass = 6;
        body.gravityScale = 2;
        body.freezeRotation = true;
        // A 0.6 by 1.6 box offset up by 0.8, so it spans 0 to 1.6 above the object's position. The
        // feet are at the origin and the head matches the "top" point.
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(0.6f, 1.6f);
        box.offset = new Vector2(0, 0.8f);

        var p = go.AddComponent<PlayerControl>();
        p.PlayerIndex = index;
        p.aPlayerControlInput = Keys(index);
        p.MainCollider = box;
        // Off by default. AlaskaCabin01 turns it on for player 1.
        p.setCanUseSeparate = false;
        p.xforce = 200;
        p.yforce = 3000;
        p.fMaxForceSpeedX = 3;
        p.walkSpeed = 0.6f;
        p.rollDistance = 2;
        p.RollSpeed = 5;
        p.ClimbSpeed = 2;
        // Lock(min, max, value). HP runs 0 to 10 and starts full. The player starts with 2 heal
        // cups and 1 heal box out of 3 each, and no adrenaline needles.
        p.HP = Lock(0, 10, 10);
        p.HpUpSpeed = 0.1f;
        p.HealCup = Lock(0, 3, 2);
        p.HealBox = Lock(0, 3, 1);
        p.AdrenalineNeedle = Lock(0, 3, 0);
        p.NeedHealPressTime = 1;
        p.AddhealValue = 5;
        // 6 rounds loaded and 12 in reserve.
        p.clipManager = new ClipManager { EquipClip = Lock(0, 6, 6), ReserveClip = Lock(0, 12, 12) };
        p.IgnoreSurveyTimer = Timer(0.3f);
        p.IgnoreHurtTimer = Timer(1);
        p.RollTimer = Timer(1.5f);
        p.HealCoolDownTimer = Timer(2);
        p.KeyDownTimer = Timer(0.3f);
        p.HurtFlyingTimer = Timer(0.2f);
        p.separateTimer = Timer(1);
        p.ShotAttackTimer = Timer(0.5f);

        // Sensors: the feet rays (IsGround, IsMiddleGround) against the grounds, the head and feet points.
        p.groundLayer = LayerMask.GetMask("ground", "penetrate-ground", "penetrate-air-ground");
        p.distacne = 0.1f;
        // The feet rays reach 0.1 and are offset 0.2 sideways.
        p.IsGroundOffset = new Vector3(0.2f, 0, 0);
        p.groundCheck = Point(go.transform, "ground-check", 0, 0);
        // The ground check at the feet also serves as the Bottom point.
        p.Bottom = p.groundCheck.gameObject;
        p.Top = Point(go.transform, "top", 0, 1.6f).gameObject;
        p.Foot = Point(go.transform, "foot", 0, 0).gameObject;
        p.SuperJumpPullChecker = Point(go.transform, "super-jump-checker", 0.8f, 0.05f).gameObject;
        // Shot origins: 1.1 high standing, 0.6 squatting, 1.6 when aiming up.
        p.shotCheck = Point(go.transform, "shot-check", 0.4f, 1.1f);
        p.shotSquatCheck = Point(go.transform, "shot-squat-check", 0.4f, 0.6f);
        p.shotUpCheck = Point(go.transform, "shot-up-check", 0.1f, 1.6f);
        p.SeparateSign = Page("separate-sign", go.transform);
        p.HelpArea = Page("help-area", go.transform);
        var heal = Obj("heal-area", go.transform);
        // A kinematic body of its own, as in Sensor, so the 3 by 2 trigger centered 0.8 up also
        // meets its own player.
        heal.AddComponent<Rigidbody2D>().isKinematic = true;
        TriggerBox(heal, 3, 2, 0, 0.8f);
        p.HealAreaPlayerChecker = heal.AddComponent<PlayerChecker>();
        // The heal effect template is kept in the prefabs holder.
        p.HealGameObjectPrefab = Drawn(l.prefabs, "heal-effect", "heal-effect");

        // The body: a parent animator over a full-body layer and the upper/lower pair (ThreePartAnimatorController).
        var parts = Obj("body", go.transform);
        var parent = parts.AddComponent<Animator>();
        parent.AddState("parent-stand", 1, true);
        parent.AddState("parent-squat", 1, true);
        parent.AddState("parent-none", 1, true);
        var full = Drawn(parts.transform, "full", "player-" + (index + 1)).AddComponent<Animator>();
        full.AddState("stand", 1, true);
        full.AddState("run", 0.6f, true);
        full.AddState("jump-up", 0.4f, true);
        full.AddState("jump-down", 0.4f, true);
        full.AddState("down", 1, true);
        // "duck" and "hurt" play once and return to "stand". "fall" ends in the looping "lie".
        full.AddState("duck", 0.5f, false, "stand");
        full.AddState("hurt", 0.4f, false, "stand");
        full.AddState("fall", 0.5f, false, "lie");
        full.AddState("lie", 1, true);
        full.AddState("ladder", 0.6f, true);
        full.AddState("crawl", 0.8f, true);
        var upper = Drawn(parts.transform, "up", "player-" + (index + 1) + "-up").AddComponent<Animator>();
        upper.AddState("none", 1, true);
        upper.AddState("carry-oil", 1, true);
        // The upper and lower layers start inactive, so only the full-body sprite shows.
        upper.gameObject.SetActive(false);
        var lower = Drawn(parts.transform, "down", "player-" + (index + 1) + "-down").AddComponent<Animator>();
        lower.AddState("none", 1, true);
        lower.AddState("walk", 0.6f, true);
        lower.gameObject.SetActive(false);
        p.aThreePartAniamtorController = new ThreePartAnimatorController { Parent = parent, Full = full, Up = upper, Down = lower };

        // The blood over the body, which flashes when hurt (PlayerShaderControl).
        var blood = Obj("blood", go.transform).AddComponent<BloodHandle>();
        blood.showBelow01 = 0.5f;
        var shader = Drawn(blood.transform, "blood-sprite", "blood").AddComponent<PlayerShaderControl>();
        shader.SR = shader.GetComponent<SpriteRenderer>();
        shader.Default = new Material(Shader.Find("Sprites/Default"));
        shader.Diffuse = new Material(Shader.Find("Sprites/Diffuse"));
        // The renderer's shared material is a new copy of Diffuse, not the Diffuse instance
        // itself.
        shader.SR.sharedMaterial = new Material(shader.Diffuse);
        // A single blood handle, in a one-element array.
        p.bloodHandle = new[] { blood };

        // The flashlight (aim and shot) and its anchor.
        p.ShotLightAnchor = Obj("shot-light-anchor", go.transform);
        p.ShotLight = Page("shot-light", p.ShotLightAnchor.transform);
        p.ShotLightAnimator = p.ShotLight.AddComponent<Animator>();
        p.ShotLightAnimator.AddState("none", 1, true);
        // "shot" flashes for 0.2 s, then returns to "none".
        p.ShotLightAnimator.AddState("shot", 0.2f, false, "none");

        p.hurtSound = SoundAt(go.transform, "hurt-sound");
        p.jumpUpSound = SoundAt(go.transform, "jump-up-sound");
        p.jumpOnGroundSound = SoundAt(go.transform, "jump-land-sound");

        p.aCameraMove = cameraMove;
        // The camera and the player point at each other.
        cameraMove.target = p;

        // The player's own UI (layer player-N-only): the survey prompt and the HUD.
        p.UI = Obj("UI", go.transform, typeof(Canvas));
        p.EBox = Page("EBox", p.UI.transform);
        p.EBoxText = Label("text", p.EBox.transform, "");
        p.EIcon = Picture("icon", p.EBox.transform, "e-key").gameObject;
        // Must stay named "hud". PlayerKit looks it up by that name, and DoublePrefab destroys it.
        var hud = Add<CharacterUI>("hud", p.UI.transform);
        hud.playerIndex = index;
        hud.aUIHandle = l.ui;
        hud.HPBar = Add<Bar>("hp-bar", hud.transform);
        hud.HPBar.fill = Picture("fill", hud.HPBar.transform, "hp-fill");
        hud.HPBarShine = hud.HPBar.gameObject.AddComponent<Animator>();
        hud.HPBarShine.AddState("idle", 1, true);
        hud.BulletText = Label("bullets", hud.transform, "");
        hud.HealBoxText = Label("heal-box", hud.transform, "");
        hud.HealCupText = Label("heal-cup", hud.transform, "");
        hud.AdrenalineNeedleText = Label("needle", hud.transform, "");
        hud.Keys = Obj("keys", hud.transform);
        var healUi = Add<HealUI>("heal", hud.transform);
        healUi.aPlayerControl = p;
        healUi.CircleImage = Picture("ring", healUi.transform, "heal-ring");
        var rollUi = Add<RollUI>("roll", hud.transform);
        rollUi.aPlayerControl = p;
        rollUi.CircleImage = Picture("ring", rollUi.transform, "roll-ring");
        return p;
    }

    // ---- furniture ----
    // A sprite at (x, y) in the level's room.
    public static GameObject Thing(Level l, string name, float x, float y, string sprite)
    {
        var go = Drawn(l.room, name, sprite);
        // The sprite is created under the room, then placed at world (x, y).
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    // Solid ground whose top is at y, from x0 to x1, one unit thick.
    public static GameObject Solid(Level l, string name, float x0, float x1, float top, int layer)
    {
        // Centered between x0 and x1, half a unit below top, so a box one unit thick has its top
        // at top. For example, the cabin floor (-12 to 37, top 0) is centered at (12.5, -0.5) and
        // is 49 wide.
        var go = Thing(l, name, (x0 + x1) / 2, top - 0.5f, name);
        go.layer = layer;
        Box(go, x1 - x0, 1, 0, 0);
        return go;
    }

    public static Wall WallAt(Level l, string name, float x, float y = 3, float height = 6)
    {
        var go = Thing(l, name, x, y, name);
        go.layer = LayerMap.Wall;
        // By default the wall is centered at y 3 and 6 tall, spanning 0 to 6.
        Box(go, 1, height, 0, 0);
        return go.AddComponent<Wall>();
    }

    // One-way ground whose top (the object's own position) is at y: a thin solid part and a trigger
    // around the top that lets a player land on it (Ground).
    public static Ground OneWayGround(Level l, string name, float x0, float x1, float top)
    {
        var go = Thing(l, name, (x0 + x1) / 2, top, name);
        go.layer = LayerMap.PenetrateAirGround;
        var ground = go.AddComponent<Ground>();
        // The solid part is 0.1 thick, shifted down 0.05, so it spans top-0.1 to top. The trigger
        // is 0.2 tall, spanning top-0.1 to top+0.1. The cabin shelf (3 to 13, top 2) sits at x 8
        // and is 10 wide.
        ground.aCollider2D = Box(go, x1 - x0, 0.1f, 0, -0.05f);
        TriggerBox(go, x1 - x0, 0.2f, 0, 0);
        return ground;
    }

    // What the player surveys with E: a trigger with its prompt text.
    public static SurveyObject Survey(Level l, string name, float x, float y, float width, float height, string text)
    {
        var go = Thing(l, name, x, y, name);
        // Offset by half the height, so the trigger rises from y instead of being centered on it.
        TriggerBox(go, width, height, 0, height / 2);
        var s = go.AddComponent<SurveyObject>();
        s.ShowEBoxText = text;
        return s;
    }

    public static SurveyObject_Ladder Ladder(Level l, string name, float x, float height)
    {
        // Stands on the floor and reaches the given height. The cabin ladder's 2.6 clears the
        // shelf at 2.
        return Survey(l, name, x, 0, 0.6f, height, "CLIMB").gameObject.AddComponent<SurveyObject_Ladder>();
    }

    public static SurveyObject_HideItem HidePlace(Level l, string name, float x)
    {
        var s = Survey(l, name, x, 0, 1, 2, "").gameObject.AddComponent<SurveyObject_HideItem>();
        // The "-open" sprite stays hidden until the locker is opened.
        s.DefensiveLKey = Timer(0.5f);
        s.OpenedGameObject = Drawn(s.transform, "opened", name + "-open");
        s.OpenedGameObject.SetActive(false);
        return s;
    }

    public static SurveyObject_Oil Oil(Level l, string name, float x)
    {
        return Survey(l, name, x, 0, 0.6f, 0.6f, "").gameObject.AddComponent<SurveyObject_Oil>();
    }

    // A switch that flips the lights; each light keeps its state in DataCenter (ForeverGameObject).
    public static SurveyObject_LightSwitch LightSwitch(Level l, string name, float x, params GameObject[] lights)
    {
        var s = Survey(l, name, x, 0, 0.6f, 2, "").gameObject.AddComponent<SurveyObject_LightSwitch>();
        // Every switch uses the fixed C1_door sound.
        s.switchSound = new FixSoundPair { soundName = FixedSoundList.SoundName.C1_door };
        foreach (var light in lights)
        {
            light.AddComponent<ForeverGameObject>();
            s.Lightz.Add(light);
        }
        return s;
    }

    // The gate into a ventilation pipe (the player crawls from inside) and the gate out of it, each with
    // its animation, and the masks GameManager switches while the player is inside.
    public static void VentilationPipe(Level l, string name, float inX, Vector2 inside, float outX, Vector2 outside)
    {
        // Both gates face the player right. The entry gate sits on the floor at y 0; the exit gate
        // sits at the inside height.
        var enter = Gate(l, name + "-in", inX, 0, SurveyObject_VentilationPipeGate.Type.Enter, inside, GameManager.PlayerFaceTo.Right);
        var exit = Gate(l, name + "-out", outX, inside.y, SurveyObject_VentilationPipeGate.Type.Exit, outside, GameManager.PlayerFaceTo.Right);
        l.manager.VentilationPipeWhenOnMask = Thing(l, name + "-inside-view", (inX + outX) / 2, inside.y, name + "-inside");
        // Both views are centered between the gates at the inside height. The inside one starts
        // hidden.
        l.manager.VentilationPipeWhenOnMask.SetActive(false);
        l.manager.VentilationPipeWhenOffMask = Thing(l, name + "-outside-view", (inX + outX) / 2, inside.y, name + "-outside");
    }

    static SurveyObject_VentilationPipeGate Gate(Level l, string name, float x, float y, SurveyObject_VentilationPipeGate.Type type, Vector2 target, GameManager.PlayerFaceTo face)
    {
        var gate = Survey(l, name, x, y, 1, 1, "").gameObject.AddComponent<SurveyObject_VentilationPipeGate>();
        gate.aType = type;
        gate.TargetPlayerFaceTo = face;
        gate.TargetPosition = Point(l.room, name + "-target", target.x, target.y).gameObject;
        // For example, an Enter gate plays "enter-pipe" once for 0.6 s, then holds
        // "over-enter-pipe". Its animation object stays inactive until used.
        var state = type == SurveyObject_VentilationPipeGate.Type.Enter ? "enter-pipe" : "exit-pipe";
        var animator = Drawn(gate.transform, "animation", name).AddComponent<Animator>();
        animator.AddState("idle", 1, true);
        animator.AddState(state, 0.6f, false, "over-" + state);
        animator.AddState("over-" + state, 1, true);
        animator.gameObject.SetActive(false);
        // Each gate fills only the animator slot of its own type.
        if (type == SurveyObject_VentilationPipeGate.Type.Enter) gate.EnterAnimator = animator; else gate.ExitAnimator = animator;
        return gate;
    }

    // A door to another level, arriving at the object named arriveAt there.
    public static SurveyObject_Door Door(Level l, string name, float x, string toScene, string arriveAt, GameManager.PlayerFaceTo face)
    {
        // 1 wide and 2.2 tall. The player arrives in the Normal state.
        var door = Survey(l, name, x, 0, 1, 2.2f, "").gameObject.AddComponent<SurveyObject_Door>();
        door.GoToScene = toScene;
        door.GoToPosituinName = arriveAt;
        door.aPlayerFaceTo = face;
        door.SetPlayerState = PlayerControl.State.Normal;
        return door;
    }

    // A named arrival point (GameManager.PlayerGoToPosition) on the floor at x.
    public static Transform Point(Level l, string name, float x)
    {
        // At floor height under the room. Its name is what another level's door passes as
        // arriveAt.
        return Point(l.room, name, x, 0);
    }

    public static Hurt Hazard(Level l, string name, float x, float damage, Vector2 repel)
    {
        var go = Thing(l, name, x, 0, name);
        // 1 by 1, resting on the floor (spanning y 0 to 1).
        TriggerBox(go, 1, 1, 0, 0.5f);
        var hurt = go.AddComponent<Hurt>();
        hurt.Value = damage;
        hurt.Repel = repel;
        return hurt;
    }

    // ---- small parts ----
    static Transform Point(Transform parent, string name, float x, float y)
    {
        var t = Obj(name, parent).transform;
        // Local, so x and y are relative to the parent.
        t.localPosition = new Vector3(x, y, 0);
        return t;
    }

    static GameObject Drawn(Transform parent, string name, string sprite)
    {
        var go = Obj(name, parent);
        go.AddComponent<SpriteRenderer>().sprite = Blank(sprite);
        return go;
    }

    static BoxCollider2D Box(GameObject go, float width, float height, float x, float y)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.offset = new Vector2(x, y);
        return box;
    }

    static BoxCollider2D TriggerBox(GameObject go, float width, float height, float x, float y)
    {
        var box = Box(go, width, height, x, y);
        box.isTrigger = true;
        return box;
    }

    static ASound SoundAt(Transform parent, string name)
    {
        // A 0.5 s clip named after the sound: 500 samples, one channel, at 1000 Hz. The parent is
        // used as mainTransform.
        var sound = Add<ASound>(name, parent);
        sound.clip = AudioClip.Create(name, 500, 1, 1000, false);
        sound.mainTransform = parent;
        return sound;
    }

    static LockFloat Lock(float min, float max, float v)
    {
        // The range is set before V is assigned.
        var value = new LockFloat { min = min, max = max };
        value.V = v;
        return value;
    }

    // A cool-down that is ready before its first use.
    static Trigger.Time Timer(float cycle)
    {
        // Cycle is in seconds.
        return new Trigger.Time { Cycle = cycle, FirstTrigger = true };
    }

}
