// The mobile episode scene ("game1-into"): the GameSystem with its fade and on-screen controls, the camera,
// the pause menu, three rooms joined by two door pairs, the player and Lucy, lights, the tips.
using System;
using bgw;
using DrareTor.PlugAndPlayJoystick;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Builds the whole scene as objects in code. Camera and managers come first, then the canvas
    /// with the fade, the GameSystem and the three rooms, then the units, doors and props, then the
    /// GameSystem's fields and on-screen controls, and last the pause menu, tips, story and debug
    /// panel.
    /// </summary>
    static void Game1Into()
    {
        var camera = Obj("Main Camera", null, typeof(Camera), typeof(AudioListener));
        camera.tag = "MainCamera";
        // At z = -10 the camera sits 10 units in front of the sprites, which all stand at z = 0.
        camera.transform.position = new Vector3(0, 0, -10);
        var agent = camera.AddComponent<CameraAgent>();
        var events = Add<EventSystem>("EventSystem");
        Add<GameInit>("GameInit");
        Add<GameTimer>("GameTimer");
        Add<Sound>("Sound");
        Add<BGM_Manager>("BGM_Manager");
        var lights = Add<LightManager>("LightManager");
        lights.globalLight = Add<Light>("global-light");
        lights.turnOnLightDistance = 5;

        // The rooms stand under the GameSystem, whose start broadcasts BGWStart to what is under it.
        var canvas = Obj("Canvas", null, typeof(Canvas)).transform;
        var fade = Add<Image>("fade", canvas);
        fade.color = Color.black;
        var system = Add<GameSystem>("GameSystem", canvas);
        // 8000 samples at 1000 Hz make an 8-second mono clip. room-2 and room-3 share this clip,
        // but each room gets its own ASound, so walking between them stops one and restarts the
        // other from the start.
        var dark = AudioClip.Create("music-dark", 8000, 1, 1000, false);
        // Rooms sit 40 apart and are 16 wide, so they span -8..8, 32..48 and 72..88, with no
        // overlap between their trigger boxes.
        var room1 = Room("room-1", system.transform, 0, AudioClip.Create("music-house", 8000, 1, 1000, false));
        var room2 = Room("room-2", system.transform, 40, dark);
        var room3 = Room("room-3", system.transform, 80, dark);

        // The player is a child of room-1's units, at local x 2 and y -2. Its 1×2 box reaches down
        // to y -3, which is exactly the top of the room's floor (centred at -3.5, 1 high).
        var player = Prop("Player", room1.unitz.transform, 2, "player", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(ClampInSmallScene));
        player.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
        // Keeps the upright body from tipping over when it collides.
        player.GetComponent<Rigidbody2D>().freezeRotation = true;
        var p = player.AddComponent<Player>();
        p.rigidbody2D = player.GetComponent<Rigidbody2D>();
        p.clampInSmallScene = player.GetComponent<ClampInSmallScene>();
        p.cameraAgent = agent;
        p.animator = States(player, "PLAYER-STAND", "PLAYER-WALK", "PLAYER-PANT-STAND", "PLAYER-PANT-WALK");
        p.walkSound = player.AddComponent<AudioSource>();
        // 500 samples at 1000 Hz make a half-second step sound, looped while walking.
        p.walkSound.clip = AudioClip.Create("walk", 500, 1, 1000, false);
        p.walkSound.loop = true;
        // Starting with "key" lets the player through the room-1/room-2 doors; "iron-key" is not
        // given here.
        p.hasItemz.Add("key");
        Add<Light>("flashlight", player.transform);

        // Lucy gets no Rigidbody2D or collider, unlike the player.
        var lucy = Prop("Lucy", room1.unitz.transform, 0, "lucy", typeof(ClampInSmallScene)).AddComponent<Lucy>();
        lucy.player = p;
        lucy.clampInSmallScene = lucy.GetComponent<ClampInSmallScene>();
        lucy.animator = States(lucy.gameObject, "LUCY-STAND", "LUCY-WALK");

        // room-1 <-> room-2 locked by "key"; room-2 <-> room-3 (the ghoul's room) locked by "iron-key".
        var door12 = Door("door-to-room-2", room1, 6, room2, -4, "key");
        var door21 = Door("door-to-room-1", room2, -6, room1, 4, "key");
        // Each door of a pair points at the other, set both ways.
        door12.SyncLocked = door21; door21.SyncLocked = door12;
        var door23 = Door("door-to-room-3", room2, 6, room3, -4, "iron-key");
        var door32 = Door("door-to-room-2", room3, -6, room2, 4, "iron-key");
        door23.SyncLocked = door32; door32.SyncLocked = door23;

        // Props go under the room itself, not under its units.
        Prop("dust", room1.transform, -3, "dust").AddComponent<EfficacyUpper>();
        var clock = Prop("clock", room2.transform, 0, "clock");
        States(clock, "tick");
        clock.AddComponent<OnlyPlayerInSmallSceneActive>();

        system.ep = 1;
        system.type = GameSystem.Type.game;
        system.eventSystem = events;
        system.cameraAgent = agent;
        system.animator = fade.gameObject.AddComponent<Animator>();
        // The transition states to-clear and to-black are added without looping and clear and
        // black with looping, the third argument meaning loop as in States.
        system.animator.AddState("to-clear", 1f, false, "clear");
        system.animator.AddState("clear", 1f, true);
        system.animator.AddState("to-black", 1f, false, "black");
        system.animator.AddState("black", 1f, true);

        var controls = Obj("controls", system.transform);
        // The first state, "control-ui-shine-double", is the default.
        system.joystickAnimator = States(controls, "control-ui-shine-double", "none");
        system.leftMoveButton = Picture("move-left", controls.transform, "arrow-left");
        system.rightMoveButton = Picture("move-right", controls.transform, "arrow-right");
        Axis(system.leftMoveButton, -1);
        Axis(system.rightMoveButton, 1);
        var setter = controls.AddComponent<ControllerSetter>();
        system.controllerSetter = setter;
        controls.AddComponent<DEBUG_Joystick>().aControllerSetter = setter;
        // One Button serves as both the GameSystem's A button and the setter's survey button.
        system.aButton = setter.surveyButton = Add<Button>("btn-a", controls.transform);
        setter.surveyButton.image = setter.surveyButton.gameObject.AddComponent<Image>();
        setter.surveyButton.image.sprite = Blank("a-button");

        var pad = Obj("choose-pad", system.transform);
        system.choosePad = pad;
        system.leftChoose = Choice("choose-left", pad.transform);
        system.rightChoose = Choice("choose-right", pad.transform);
        // The choose-pad arrows drive the same "Horizontal" axis as the move buttons.
        system.buttonLeft = Axis(Picture("axis-left", pad.transform, "arrow-left"), -1);
        system.buttonRight = Axis(Picture("axis-right", pad.transform, "arrow-right"), 1);
        system.a = Picture("a", pad.transform, "a").gameObject;
        // "none" comes first, so the A shine starts off.
        system.aButtonAnimator = States(Picture("a-shine", pad.transform, "a-shine").gameObject, "none", "a-shine");

        system.pauseMenu = PausePanel(canvas);

        var tip = Obj("tip-sign", canvas).AddComponent<TipGame1Sign>();
        tip.imagez = new Image[5];
        // Names run mark-1 to mark-5, hence i + 1.
        for (int i = 0; i < 5; i++) tip.imagez[i] = Picture("mark-" + (i + 1), tip.transform, "mark");
        tip.spaceButton = Btn("btn-space", tip.transform, "Continue", tip.onSpaceButtonDown).gameObject;
        var random = Add<RandomTip>("tip", tip.transform);
        random.aText = random.gameObject.AddComponent<Text>();
        random.Tipz = new[] { "Lucy follows you through every door.", "Some doors need a key.", "Press pause to set the brightness." };

        // Only room-1 and room-2 are handed to the story.
        EpisodeStory(room1, room2, canvas, system, DialogueBoxes(canvas, true));

        var debug = Add<DEBUG_Game1>("DEBUG_Game1", canvas);
        // The debug panel gets the room-2 to room-3 door.
        debug.a9ToA10 = door23;
        debug.noColorEffctGO = Picture("no-color", debug.transform, "no-color").gameObject;
        Btn("btn-debug-ghoul", debug.transform, "Go to the ghoul", debug.goToGhoul);
        Btn("btn-debug-no-color", debug.transform, "No colour effect", debug.noColorEffect);
    }

    static PauseMenu PausePanel(Transform canvas)
    {
        var pause = Add<PauseMenu>("PauseMenu", canvas);
        pause.ibi = new Material((Shader)null) { name = "ibi" };
        pause.fullScreen = Page("full-screen", pause.transform, true);
        pause.escButton = Btn("btn-pause", pause.transform, "||", pause.doESC);
        pause.escIndexManager = pause.escButton.gameObject.AddComponent<SetPositionByIndex>();
        // Index 0 puts the pause button at (0, 3) and index 1 at (7, 4). Until Index is set, it
        // stays where Btn placed it.
        pause.escIndexManager.Positions = new[] { Place("pause-at-menu", pause.transform, 0, 3), Place("pause-at-rest", pause.transform, 7, 4) };

        var menu = Page("pause-menu", pause.transform);
        pause.pauseMenuGameObject = menu;
        pause.resumeButton = Btn("btn-resume", menu.transform, "Resume", pause.onPointerDownResumeButton);
        pause.brightnessButton = Btn("btn-brightness", menu.transform, "Brightness", pause.onPointerDownBrightnessButton);
        pause.gameMenuButton = Btn("btn-game-menu", menu.transform, "Game menu", pause.onPointerDownGameMenuButton);
        pause.pauseMenuLastChooseButton = pause.resumeButton;

        pause.brightnessPanel = Page("brightness", menu.transform);
        pause.brightnessSlider = Add<Slider>("brightness-slider", pause.brightnessPanel.transform);
        // Slider's default maximum is 1, so brightness ranges from 0.2 to 1 and starts at the top.
        pause.brightnessSlider.minValue = 0.2f;
        pause.brightnessSlider.value = 1;
        pause.brightnessSlider.onValueChanged.AddListener(pause.onBrightnessSlideeChange);
        Btn("btn-brightness-back", pause.brightnessPanel.transform, "Back", pause.onPointerDownBack);

        pause.gameMenuCheckerPanel = Page("game-menu-check", menu.transform);
        Label("question", pause.gameMenuCheckerPanel.transform, "Back to the menu?");
        pause.buttonYes = Btn("btn-yes", pause.gameMenuCheckerPanel.transform, "Yes", pause.quitGame);
        // "No" shares the brightness panel's Back handler.
        pause.buttonNo = Btn("btn-no", pause.gameMenuCheckerPanel.transform, "No", pause.onPointerDownBack);
        return pause;
    }

    // A room: a trigger box over it (ClampInSmallScene's bounds), a floor, its units, a lamp and its music.
    static SmallScene Room(string name, Transform parent, float x, AudioClip music)
    {
        // The room's BoxCollider2D is added first, so it is the Collider2D that ClampInSmallScene
        // bounds units by.
        var room = Obj(name, parent, typeof(BoxCollider2D));
        room.transform.position = new Vector3(x, 0, 0);
        var area = room.GetComponent<BoxCollider2D>();
        area.isTrigger = true;
        // Relative to the room, 16×6 covers x -8..8 and y -3..3, resting on the floor that spans y
        // -4..-3.
        area.size = new Vector2(16, 6);
        var floor = Obj("floor", room.transform).AddComponent<BoxCollider2D>();
        floor.transform.localPosition = new Vector3(0, -3.5f, 0);
        floor.size = new Vector2(16, 1);
        var smallScene = room.AddComponent<SmallScene>();
        // AddComponent already ran SmallScene.Awake, which fell back to the room object; this
        // replaces that with a separate "units" child.
        smallScene.unitz = Obj("units", room.transform);
        Add<Light>("lamp", room.transform);
        smallScene.bgm = Add<ASound>("bgm", room.transform);
        smallScene.bgm.clip = music;
        return smallScene;
    }

    static SurveyObject_Door2 Door(string name, SmallScene room, float x, SmallScene to, float targetX, string item)
    {
        var door = Prop(name, room.transform, x, "door", typeof(BoxCollider2D), typeof(SurveyObject));
        door.GetComponent<BoxCollider2D>().isTrigger = true;
        door.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
        var d = door.AddComponent<SurveyObject_Door2>();
        d.Locked = d.NeedItem = true;
        d.NeedItemName = item;
        // The arrival point is created under the target room at targetX and y -2, the same height
        // Prop gives units, and is named after the room it is entered from.
        d.Target = Place("from-" + room.name, to.transform, targetX, -2).gameObject;
        d.whenEnterSoundName = FixedSoundList.SoundName.change_scene;
        d.whenLockSoundName = d.whenDelockedSoundName = FixedSoundList.SoundName.C1_door;
        return d;
    }

    static GameObject Prop(string name, Transform parent, float x, string sprite, params Type[] components)
    {
        var go = Obj(name, parent, components);
        // Every prop stands at local y -2, on the floor line used for the player.
        go.transform.localPosition = new Vector3(x, -2, 0);
        go.AddComponent<SpriteRenderer>().sprite = Blank(sprite);
        return go;
    }

    static Transform Place(string name, Transform parent, float x, float y)
    {
        var t = Obj(name, parent).transform;
        t.localPosition = new Vector3(x, y, 0);
        return t;
    }

    // An animator whose states all loop, the first being the default one.
    static Animator States(GameObject go, params string[] states)
    {
        var animator = go.AddComponent<Animator>();
        // Each state gets a length of 1.
        foreach (var s in states) animator.AddState(s, 1f, true);
        return animator;
    }

    static UIButtonToAxis Axis(Image image, float value)
    {
        var axis = image.gameObject.AddComponent<UIButtonToAxis>();
        // Both directions share the "Horizontal" axis; the sign of value sets the side.
        axis.axisName = "Horizontal";
        axis.axisValue = value;
        return axis;
    }

    static BgwUIButton Choice(string name, Transform parent)
    {
        var choice = Obj(name, parent).AddComponent<BgwUIButton>();
        choice.button = choice.gameObject.AddComponent<Button>();
        // The new Image becomes the button's target graphic.
        choice.button.image = choice.gameObject.AddComponent<Image>();
        return choice;
    }
}
