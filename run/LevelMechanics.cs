// The PC levels' fighting, the double, co-op, monsters and hazards, the QTE and the rest of the scene
// furniture, added by each level's method (LevelScenes.cs) with the helpers below. Objects and values only.
using baseBgw;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // What every level adds: each player's kit (and the double it summons), the HUD's ammo and other
    // displays, the level music, the post effect and the debug tools (all switches off).
    static void LevelKit(Level l, string music)
    {
        var blood = Drawn(l.prefabs, "monster-blood", "monster-blood");
        var views = new[] { l.views.down.transform, l.views.up.transform };
        foreach (var p in l.players)
        {
            PlayerKit(l, p, blood, views[p.PlayerIndex]);
            p.SeparatePrefab = DoublePrefab(l, p, blood, views[p.PlayerIndex]);
        }

        var canvas = l.ui.transform.parent;
        var bullets = Add<BulletUIShower>("bullet-shower", canvas);
        bullets.BulletShower = bullets.gameObject.AddComponent<Image>();
        bullets.BulletSpritez = new Sprite[7];
        bullets.RotatingBulletSpritez = new Sprite[7];
        for (int i = 0; i < 7; i++)
        {
            bullets.BulletSpritez[i] = Blank("bullets-" + i);
            bullets.RotatingBulletSpritez[i] = Blank("bullets-turning-" + i);
        }
        var ammo = ((RectTransform)Obj("ammo-bar", canvas, typeof(RectTransform)).transform).gameObject.AddComponent<ScaleBar>();
        ((RectTransform)ammo.transform).sizeDelta = new Vector2(120, 12);
        ammo.aScaleBy = ScaleBy.Width;
        ammo.Value = Lock(0, 6, 6);
        ammo.gameObject.AddComponent<Image>().sprite = Blank("ammo");
        ammo.InsideValueBar = Picture("low", ammo.transform, "ammo-low");
        var flame = Add<FlamethrowerUIShower>("flamethrower", canvas);
        flame.ContetntBar = Add<Bar>("fuel", flame.transform);
        flame.ContetntBar.value = Lock(0, 100, 100);
        flame.ContetntBar.fill = Picture("fill", flame.ContetntBar.transform, "fuel-fill");
        var defense = Add<DefenseRenderer>("defense", canvas);
        defense.Sign = Picture("sign", l.prefabs, "defense-sign").gameObject;
        Clip(Looping(defense.Sign, "idle"), "block", 0.5f, null);
        defense.HurtOKSignAnimator = Clip(Looping(Picture("hurt-ok", canvas, "hurt-ok").gameObject, "none"), "hurt-ok", 0.5f, null);
        var face = Picture("monster3-jump-face", canvas, "monster3-face").gameObject;
        face.SetActive(false);
        face.AddComponent<Monster3JumpFace>();
        Clip(face.AddComponent<Animator>(), "jump", 1, null, "Over");
        l.ui.Monster3JumpFace = face;

        Add<SetBackgroundMusic>("music").BackgroundMusic = AudioClip.Create(music, 60000, 1, 1000, false);
        Looping(Add<PostEffectManager>("PostEffectManager").gameObject, "none");
        Add<DEBUG>("DEBUG");
        Add<DEBUG_Efficacy>("DEBUG_Efficacy");
    }

    // A player's fight kit: melee by area (buttstock above the waist, kick below, the hit areas shown by
    // the attack clips, whose end is relayed to the player), the flashlight's reach, the reload, the
    // summon and recall of the double with its night vision, the help area shown when down, the super
    // jump area, the stamping foot, the wall sensor, and the survey prompt's blinking icon.
    static void PlayerKit(Level l, PlayerControl p, GameObject blood, Transform view)
    {
        var go = p.gameObject;
        go.AddComponent<PlayerControl_Carter>();
        p.aMonsterCheckerUp = Sensor<MonsterChecker>(go.transform, "monster-checker-up", 1.2f, 0.8f, 0.9f, 1.2f);
        p.aMonsterCheckerDown = Sensor<MonsterChecker>(go.transform, "monster-checker-down", 1.2f, 0.8f, 0.9f, 0.4f);
        p.ShotArea = Sensor<MonsterChecker>(go.transform, "shot-area", 8, 4, 4.3f, 1);
        p.MonsterBlood = blood;
        p.buttstock = SoundAt(go.transform, "buttstock");
        p.kick = SoundAt(go.transform, "kick");
        p.buttstock_miss = SoundAt(go.transform, "buttstock-miss");
        p.kick_miss = SoundAt(go.transform, "kick-miss");
        p.shotSoundPrefab = SoundAt(l.prefabs, "shot-sound");
        p.shotSoundPrefab.mainTransform = go.transform;
        p.tweTsuDanKerSound = SoundAt(go.transform, "shell-sound");
        p.drunDanSound = SoundAt(go.transform, "reload-sound");
        p.startSeparateSound = SoundAt(go.transform, "summon-sound");
        p.separateSuccess = SoundAt(go.transform, "double-sound");
        p.deleteSeparate = SoundAt(go.transform, "recall-sound");
        p.LoadBulletTimer = new Trigger.Time { Cycle = 1, AutoRefresh = true };
        p.ShotLightOffset = new Vector2(0, -0.3f);
        p.StartLightOffsetz = new[] { new Vector2(0, 0.2f), new Vector2(0, 0.1f), Vector2.zero, Vector2.zero, new Vector2(0, -0.1f), new Vector2(0, -0.2f) };
        var hud = p.UI.transform.Find("hud") ?? p.UI.transform;
        p.BulletBar = Add<Bar>("reload-bar", hud);
        p.BulletBar.fill = Picture("fill", p.BulletBar.transform, "reload-fill");
        var light = Page("night-vision-" + (p.PlayerIndex + 1), view);
        light.AddComponent<Light>().color = Color.green;
        p.nightVisionHandle = new NightVisionHandle { NightVisionLight = light };

        var body = p.aThreePartAniamtorController;
        body.Full.gameObject.AddComponent<AnimatorBridge>().Handle = go;
        foreach (var attack in new[] { "attack1", "attack2" })
            Clip(body.Full, attack, 0.4f, "stand", "Call", "attackOver");
        body.Full.AddShown("attack1", HitArea(p, "buttstock-area", 1.2f)).AddShown("attack2", HitArea(p, "kick-area", 0.4f));
        foreach (var state in new[] { "call", "call-in", "save", "get-up", "push", "pull", "push2", "pull2", "aim-down", "climb", "HurtPull" })
            body.Full.AddState(state, 0.5f, true);
        body.Full.AddState("fire-down", 0.2f, false, "aim-down");
        foreach (var angle in new[] { "up", "u45", "u15", "90", "d15", "d45" })
        {
            body.Up.AddState("aim-" + angle, 1, true);
            body.Up.AddState("fire-" + angle, 0.2f, false, "aim-" + angle);
        }
        p.RecallAnimator = Clip(Looping(go, "none"), "recall", 0.6f, "none", "AniamtorDestroy").AddEvent("recall", 0.5f, "AnimatorRecallOver");

        TriggerBox(p.HelpArea, 1.6f, 1, 0, 0.5f);
        Drawn(p.HelpArea.transform, "help-sign", "help-sign");
        p.HelpArea.AddComponent<SurveyObject>();
        var help = p.HelpArea.AddComponent<SurveyObject_PlayerLie>();
        help.LiePlayer = p;
        help.NeedHelpTime = 2;
        Sensor<SuperJumpArea>(go.transform, "super-jump-area", 1.2f, 1.6f, 0.9f, 0.8f).PlayerControl = p;
        TriggerBox(p.Foot, 0.6f, 0.2f, 0, 0);
        p.Foot.AddComponent<StampedeArea>().Owner = p;
        Sensor<WallSensor>(go.transform, "wall-sensor", 0.2f, 1, 0.4f, 0.8f);
        var blink = p.EIcon.AddComponent<EasyUGUIAnimation>();
        blink.aGraphic = p.EIcon.GetComponent<Image>();
        blink.aEffect = EasyUGUIAnimation.Effect.AlphaShine;
        blink.Speed = 2;
        p.UI.AddComponent<NoTurn>();
    }

    // The double: the player's own body with its kit, not registered as a player (IsSeparate), inactive
    // among the prefabs until the player summons it.
    static GameObject DoublePrefab(Level l, PlayerControl p, GameObject blood, Transform view)
    {
        var d = Player(l, p.PlayerIndex, Vector2.zero, p.aCameraMove);
        p.aCameraMove.target = p;
        d.name = p.name + "-double";
        d.IsSeparate = true;
        Object.DestroyImmediate(d.UI.transform.Find("hud").gameObject);
        PlayerKit(l, d, blood, view);
        d.transform.SetParent(l.prefabs, false);
        return d.gameObject;
    }

    // A trigger of its own (on a kinematic body, so that it meets its own player too) at (x, y) under parent.
    static T Sensor<T>(Transform parent, string name, float width, float height, float x, float y) where T : Component
    {
        var go = Obj(name, parent);
        go.AddComponent<Rigidbody2D>().isKinematic = true;
        TriggerBox(go, width, height, x, y);
        return go.AddComponent<T>();
    }

    // What a melee clip shows: the area that hits the monsters in it once, as this player's attack.
    static GameObject HitArea(PlayerControl p, string name, float y)
    {
        var area = Sensor<MonsterHurtArea>(p.transform, name, 1.2f, 0.8f, 0.9f, y);
        area.attack = new Attack { Attacker = p.gameObject, hurt = 1, type = Attack.Type.normal };
        area.gameObject.SetActive(false);
        return area.gameObject;
    }

    // A monster standing at (x, y): a solid box on the monster layer with its top, bottom and blood points.
    public static Monster MonsterAt(Level l, string name, float x, float y, float width, float height)
    {
        var go = Thing(l, name, x, y, name);
        go.layer = LayerMap.Monster;
        Box(go, width, height, 0, height / 2);
        var m = go.AddComponent<Monster>();
        m.Top = Point(go.transform, "top", 0, height).gameObject;
        m.Bottom = Point(go.transform, "bottom", 0, 0).gameObject;
        m.bloodPosition = Point(go.transform, "blood", 0, height * 0.7f).gameObject;
        return m;
    }

    public static Life LifeOf(GameObject go, float hp)
    {
        var life = go.AddComponent<Life>();
        life.HP = Lock(0, hp, hp);
        life.IgnoreHurtTimer = Timer(0.2f);
        return life;
    }

    // The hurt flash of a sprite (PlayerShaderControl), as the players' blood has it.
    static PlayerShaderControl Flash(GameObject sprite)
    {
        var shader = sprite.AddComponent<PlayerShaderControl>();
        shader.SR = sprite.GetComponent<SpriteRenderer>();
        shader.Default = new Material(Shader.Find("Sprites/Default"));
        shader.Diffuse = new Material(Shader.Find("Sprites/Diffuse"));
        shader.SR.sharedMaterial = new Material(shader.Diffuse);
        return shader;
    }

    // The object's animator (added if it has none) with looping states of 1 s, the first added being the default.
    static Animator Looping(GameObject go, params string[] states)
    {
        var animator = go.GetComponent<Animator>() ?? go.AddComponent<Animator>();
        foreach (var s in states) animator.AddState(s, 1, true);
        return animator;
    }

    // A state that plays once, then goes on to next (or holds its end), with an event at its end.
    static Animator Clip(Animator animator, string state, float length, string next, string method = null, string argument = null)
    {
        animator.AddState(state, length, false, next);
        if (method != null) animator.AddEvent(state, length, method, argument);
        return animator;
    }

    // ---- alaska-cabin-01 ----
    // The stove burns what is dropped in it (the oil); the window's snow starts after the opening; the QTE
    // panel; the ladder up to the attic, where the monsters, the hazards, the pressure gate, the iron door
    // and the boss are, from the ladder eastwards.
    static void CabinMonsters(Level l)
    {
        Sensor<Fire>(l.room.Find("stove"), "stove-fire", 2.4f, 1, 0, 0.5f);
        l.room.Find("oil-can").gameObject.AddComponent<FireTarget>();
        var window = Thing(l, "window", -8, 3, "window");
        var snow = Drawn(window.transform, "snowfall", "snowfall");
        snow.SetActive(false);
        var delay = window.AddComponent<DelayStartGameObject>();
        delay.go = snow;
        delay.delay = 2;
        Qte();

        const float y = 8;
        Ladder(l, "attic-ladder", 35, y + 0.4f);
        OneWayGround(l, "attic-landing", 34, 36, y);
        Solid(l, "attic", 36, 100, y, LayerMap.Ground);
        var board = Thing(l, "creaky-board", 37.5f, y, "creaky-board");
        TriggerBox(board, 1, 0.3f, 0, 0.15f);
        board.AddComponent<CollisionTrigger>();

        var crawler = MonsterAt(l, "crawler", 40, y, 0.8f, 0.6f);
        crawler.gameObject.AddComponent<StampedeLife>();

        // The mimic: a cup from 1 s on, whose area turns it into the monster when a player comes.
        var mimic = MonsterAt(l, "mimic", 44, y, 0.8f, 1.2f);
        LifeOf(mimic.gameObject, 2);
        mimic.gameObject.SetActive(false);
        var cup = Thing(l, "cup", 44, y, "cup").AddComponent<SceneItem>();
        cup.gameObject.layer = LayerMap.SceneItem;
        cup.gameObject.SetActive(false);
        var area = Obj("mimic-area", l.prefabs);
        area.transform.localPosition = new Vector3(0, -50, 0);
        TriggerBox(area, 2, 2, 0, 1);
        var mimesis = Thing(l, "mimesis", 44, y, "mimesis-smoke").AddComponent<Mimesis>();
        mimesis.inductionAreaPrefab = area.AddComponent<InductionArea>();
        mimesis.monster = mimic;
        mimesis.targetShow = cup;
        mimesis.deformSound = SoundAt(mimesis.transform, "deform-sound");
        mimesis.animator = Looping(mimesis.gameObject, "idle");
        foreach (var change in new[] { "change", "change-back" }) Clip(mimesis.animator, change, 0.6f, "idle", "ChangeOver");
        var cue = Obj("mimesis-cue", l.room);
        cue.AddComponent<AnimatorBridge>().Handle = mimesis.gameObject;
        Looping(Clip(cue.AddComponent<Animator>(), "wait", 1, "over", "Call", "PlayChange").gameObject, "over");

        var ghoul = MonsterAt(l, "ghoul", 48, y, 1, 2.2f);
        LifeOf(ghoul.gameObject, 3).aPlayerShaderControl = Flash(ghoul.gameObject);
        var sensor = Obj("player-sensor", ghoul.transform);
        sensor.layer = LayerMap.SenseArea;
        TriggerBox(sensor, 6, 2, 0, 1);
        sensor.AddComponent<PlayerSensor>().Receiver = ghoul.gameObject;
        var claws = Obj("claws", ghoul.transform);
        TriggerBox(claws, 1.6f, 1, 0, 1);
        claws.AddComponent<MonsterContinueHurtArea>();

        Solid(l, "crate", 51.5f, 52.5f, y + 1, LayerMap.Ground);
        LifeOf(MonsterAt(l, "lurker", 56, y, 0.8f, 0.8f).gameObject, 1);

        // The pressure gate: its bars stand while nobody is on the plate.
        var plate = Thing(l, "pressure-plate", 60, y, "pressure-plate");
        TriggerBox(plate, 1.2f, 0.3f, 0, 0.15f);
        var gate = Thing(l, "gate", 64, y, "gate").AddComponent<Obstruct>();
        gate.InductionAreaz.Add(plate.AddComponent<InductionArea>());
        var bars = Obj("bars", gate.transform);
        bars.layer = LayerMap.Wall;
        Box(bars, 0.4f, 3, 0, 1.5f);
        gate.aAnimator = Looping(gate.gameObject, "obstruct", "empty");
        Clip(Clip(gate.aAnimator, "to-empty", 0.3f, "empty"), "to-obstruct", 0.3f, "obstruct");
        foreach (var shut in new[] { "obstruct", "to-obstruct" }) gate.aAnimator.AddShown(shut, bars);

        // The iron door: shot down (3 hits) it falls open and drops the ammo box behind it.
        var door = Thing(l, "iron-door", 68, y, "iron-door").AddComponent<IronDoor>();
        door.aAnimator = Looping(door.gameObject, "closed", "down");
        door.aPlayerShaderControl = Flash(door.gameObject);
        var slab = MonsterAt(l, "door-slab", 68, y, 0.6f, 3);
        slab.tag = "no-blood";
        slab.transform.SetParent(door.transform, true);
        door.aLife = LifeOf(slab.gameObject, 3);
        door.aLife.aPlayerShaderControl = door.aPlayerShaderControl;
        slab.gameObject.AddComponent<ForeverGameObject>();
        var loot = slab.gameObject.AddComponent<IfDestroyThrow>();
        loot.openActiveGameObject = Thing(l, "ammo-box", 69, y, "ammo-box");
        loot.throwOffset = new Vector3(1, 0, 0);
        loot.startDesactive = true;

        // The boss and its hand, which strikes on its own and slides into the steam, where it stops.
        var boss = MonsterAt(l, "boss", 82, y, 2, 4);
        Label("boss-mark", l.ui.transform.parent, "!").gameObject.AddComponent<UIOnGameObject>().aGameObject = boss.Top;
        var steam = Thing(l, "steam", 74, y, "steam").AddComponent<SceneObject_Steam>();
        steam.state = SceneObject_Steam.State.Big;
        TriggerBox(steam.gameObject, 1, 2, 0, 1);
        var hand = Thing(l, "boss-hand", 78, y + 1, "boss-hand");
        hand.AddComponent<Rigidbody2D>().isKinematic = true;
        TriggerBox(hand, 1, 1, 0, 0);
        hand.AddComponent<MonsterBody>().monster = boss;
        hand.AddComponent<DontUpperSend>();
        var strike = hand.AddComponent<HandAttack>();
        strike.attackSound = SoundAt(hand.transform, "hand-sound");
        strike.animator = Clip(Clip(hand.AddComponent<Animator>(), "hand-idle", 2, "hand-idle", "attack"), "hand-attack1", 0.5f, "hand-idle");
        strike.animator.AddState("hand-attack4", 1, true);
        var slide = hand.AddComponent<MoveToTarget>();
        slide.SetSelf = false;
        slide.Target = new Vector2(74.5f, y + 1);
        slide.Speed = 1;
    }

    // The QTE panel (below the level): the bar sweeps between its ends over the red strip with the green
    // area; the button starts a round.
    static void Qte()
    {
        var root = Obj("QTE", null, typeof(Canvas)).transform;
        root.position = new Vector3(0, -30, 0);
        var qte = Add<QTEGame>("qte-game", root);
        qte.Speed = 3;
        qte.Left = Point(root, "left", -2, 0).gameObject;
        qte.Right = Point(root, "right", 2, 0).gameObject;
        qte.J = Picture("j", root, "j-key").gameObject;
        var red = Drawn(root, "red-area", "qte-red");
        red.AddComponent<QTEAnimatorRed>().aQTEGame = qte;
        qte.RedArea = Clip(Looping(red, "none"), "red", 0.5f, null, "AnimatorRed");
        var green = Drawn(root, "green-area", "qte-green");
        green.transform.localPosition = new Vector3(1, 0, 0);
        green.tag = "qte-area";
        TriggerBox(green, 1.2f, 1, 0, 0);
        green.AddComponent<QTEAnimatorGreen>().aQTEGame = qte;
        qte.GreenArea = Clip(Looping(green, "none"), "green", 0.5f, null, "AnimatorGreen");
        var bar = Drawn(root, "bar", "qte-bar");
        bar.AddComponent<Rigidbody2D>().isKinematic = true;
        TriggerBox(bar, 0.1f, 1, 0, 0);
        bar.AddComponent<QTEBar>().aQTEGame = qte;
        qte.Bar = bar;
        Btn("btn-qte", root, "QTE", qte.GameStart);
    }

    // ---- alaska-door ----
    // The icicles that hurt, and the elevator (two players only) that brings the second player: its floor
    // display counts up and stops at her floor, its door opens and she steps out.
    static void DoorHall(Level l)
    {
        Hazard(l, "icicles", -4, 3, new Vector2(4, 5));
        var elevator = Thing(l, "elevator", 1.5f, 1.5f, "elevator");
        elevator.AddComponent<SwitchUponMode>().mode = GameManager.Mode.twoPlayer;
        elevator.AddComponent<Door>().Player = l.players[1].gameObject;
        var doors = Drawn(elevator.transform, "elevator-door", "elevator-door");
        doors.AddComponent<AnimatorBridgeElevatorDoor>().Handle = elevator;
        Looping(Clip(doors.AddComponent<Animator>(), "closed", 1.2f, "open", "OpenOver").gameObject, "open");
        var led = Drawn(elevator.transform, "floor-display", "floor-display").AddComponent<ElevatorLED>();
        led.TargetFloor = 5;
        led.Speed = 2;
        led.aAnimator = Looping(led.gameObject, "idle");
        led.aAnimator.AddState("count", 1.6f, true);
        for (int floor = 1; floor <= 8; floor++) led.aAnimator.AddEvent("count", floor * 0.2f, "GetFloor", floor);
        var start = led.gameObject.AddComponent<AnimatorEx>();
        start.aAnimator = led.aAnimator;
        start.DelayPlayAnimatorStateName = "count";
        start.DelayPlayTime = 0.1f;
    }
}
