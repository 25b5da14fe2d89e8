// Small scenes of their own for the sound, screen-fitting, UI-effect, cursor, debug, drawing and path
// components, so that each can be started (`scene NAME`) and tested by itself; objects and values only.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void RegisterTools()
    {
        // Each name here is the one given to `scene NAME` to start that scene.
        EngineHost.RegisterScene("sound", ToolSound);
        EngineHost.RegisterScene("screen-fit", ToolScreenFit);
        EngineHost.RegisterScene("ui-effects", ToolUiEffects);
        EngineHost.RegisterScene("cursor", ToolCursor);
        EngineHost.RegisterScene("debug", ToolDebug);
        EngineHost.RegisterScene("drawing", ToolDrawing);
        EngineHost.RegisterScene("path", ToolPath);
    }

    // A 2-D camera: orthographic, 5 units up from the centre, looking at z 0.
    static Camera ToolCamera(string name = "Main Camera")
    {
        var cam = Obj(name, null, typeof(Camera), typeof(AudioListener)).GetComponent<Camera>();
        // The tag makes Camera.main return a camera with this tag.
        cam.tag = "MainCamera";
        cam.orthographic = true;
        // Ten units behind the z 0 plane; with no rotation the camera looks along +z, onto that
        // plane.
        cam.transform.position = new Vector3(0, 0, -10);
        return cam;
    }

    static Transform ToolCanvas() { return Obj("Canvas", null, typeof(RectTransform), typeof(Canvas)).transform; }

    static RectTransform ToolRect(string name, Transform parent, float w, float h)
    {
        var rt = (RectTransform)Obj(name, parent, typeof(RectTransform)).transform;
        rt.sizeDelta = new Vector2(w, h);
        return rt;
    }

    // Missing music: a silent clip of the given length.
    static AudioClip ToolClip(string name, float seconds = 60) { return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false); }

    /// <summary>
    /// A square sprite, size by size.
    /// </summary>
    static Sprite ToolSprite(string name, int size) { return Blank(name, size, size); }

    // A2 the music requests.
    static void ToolSound()
    {
        ToolCamera();
        var calm = Add<SetBackgroundMusic>("music-calm");
        calm.BackgroundMusic = ToolClip("calm");
        var chase = Add<SetBackgroundMusic>("music-chase");
        chase.BackgroundMusic = ToolClip("chase");
        // Chase gets priority 1 and volume 0.8 while calm keeps its defaults; chase starts
        // inactive, and the two buttons only switch its object on and off.
        chase.Priority = 1;
        chase.volume = 0.8f;
        chase.gameObject.SetActive(false);
        var canvas = ToolCanvas();
        Btn("btn-chase-start", canvas, "Chase", () => chase.gameObject.SetActive(true));
        Btn("btn-chase-stop", canvas, "Escape", () => chase.gameObject.SetActive(false));
    }

    // U1
    static void ToolScreenFit()
    {
        ToolCamera();
        Add<ResolutionHandle>("ResolutionHandle");
        var canvas = ToolCanvas();
        var background = ToolRect("background", canvas, 100, 100).gameObject.AddComponent<FullSize>();
        background.rectTransform = (RectTransform)background.transform;
        background.gameObject.AddComponent<Image>().sprite = Blank("background");

        var title = ToolRect("title", canvas, 400, 60).gameObject.AddComponent<ScaleGoodUI>();
        title.gameObject.AddComponent<Text>().text = "Options";
        var window = ToolRect("window", canvas, 1000, 600).gameObject.AddComponent<MaxWidthHeight>();
        window.rectTransform = (RectTransform)window.transform;
        window.scale = Vector2.one;
        // Size and position are fractions of a unit, not whole numbers.
        var icon = ToolRect("icon", canvas, 33.3f, 33.3f);
        icon.localPosition = new Vector3(101.23f, 50.57f, 0);
        icon.gameObject.AddComponent<Image>().sprite = Blank("icon");
        var snap = icon.gameObject.AddComponent<goodUI_Scale>();
        snap.fixPosition = snap.fixScale = true;

        var fullScreen = Add<FullScreenSwitch>("fullscreen", canvas);
        fullScreen.yes = Picture("yes", fullScreen.transform, "check-on");
        fullScreen.no = Picture("no", fullScreen.transform, "check-off");
        Btn("btn-fullscreen", canvas, "Full screen", fullScreen.onToggleDown);
    }

    // U2
    static void ToolUiEffects()
    {
        var camera = ToolCamera();
        var canvas = ToolCanvas();
        canvas.GetComponent<Canvas>().worldCamera = camera;
        var blink = Picture("blink", canvas, "arrow");
        var shine = blink.gameObject.AddComponent<EasyUGUIAnimation>();
        // Each of the three effects is given only the target of its own kind: a Graphic, a
        // CanvasGroup and a SpriteRenderer.
        shine.aGraphic = blink;
        shine.aEffect = EasyUGUIAnimation.Effect.AlphaShine;
        shine.Speed = 2;
        var panel = Obj("panel", canvas, typeof(CanvasGroup));
        var fade = panel.AddComponent<EasyUGUIAnimation>();
        fade.aCanvasGroup = panel.GetComponent<CanvasGroup>();
        fade.aEffect = EasyUGUIAnimation.Effect.AlphaDown;
        fade.Speed = 0.5f;
        // Made at the root, not on the canvas, as a SpriteRenderer is drawn in the world.
        var glow = Obj("glow", null, typeof(SpriteRenderer));
        glow.GetComponent<SpriteRenderer>().sprite = Blank("glow");
        var sine = glow.AddComponent<EasyUGUIAnimation>();
        sine.aSpriteRenderer = glow.GetComponent<SpriteRenderer>();
        sine.aEffect = EasyUGUIAnimation.Effect.Sine;

        var skewed = ToolRect("skewed", canvas, 100, 40);
        skewed.gameObject.AddComponent<Image>().sprite = Blank("banner");
        skewed.gameObject.AddComponent<UISkew>().skew = 0.5f;
        var recorded = ToolRect("recorded", canvas, 20, 10);
        recorded.gameObject.AddComponent<Image>().sprite = Blank("plate");
        recorded.gameObject.AddComponent<UnityEngine.UI.Extensions.BGWUIEffect>();

        var mask = Obj("mask", null, typeof(SpriteRenderer), typeof(SpriteMask));
        mask.GetComponent<SpriteRenderer>().sprite = Blank("light-cone");
        var dynamicMask = mask.AddComponent<DynamicSpriteMask>();
        dynamicMask.spriteRenderer = mask.GetComponent<SpriteRenderer>();
        dynamicMask.spriteMask = mask.GetComponent<SpriteMask>();

        var monster = Obj("monster");
        monster.transform.position = new Vector3(2, 1, 0);
        var label = Label("monster-label", canvas, "!");
        label.gameObject.AddComponent<UIOnGameObject>().aGameObject = monster;

        var bar = ToolRect("hp-bar", canvas, 200, 20).gameObject.AddComponent<ScaleBar>();
        bar.InsideValueBar = Picture("low", bar.transform, "bar-red");
        // The value starts at 1 of a 0 to 10 range.
        bar.Value = new LockFloat { min = 0, max = 10, V = 1 };

        var combo = Obj("resolution", canvas, typeof(Dropdown));
        combo.GetComponent<Dropdown>().captionText = Label("caption", combo.transform, "");
        combo.GetComponent<Dropdown>().AddOptions(new System.Collections.Generic.List<string> { "low", "high" });
        combo.AddComponent<bgwComboBox>();

        // A triangular button: only a click inside its shape (UIPolygon) presses it.
        var pressed = Label("triangle-pressed", canvas, "Pressed").gameObject;
        // Starts hidden; only the triangle button shows it, and nothing in this scene hides it
        // again.
        pressed.SetActive(false);
        var triangle = Btn("btn-triangle", canvas, "Triangle", () => pressed.SetActive(true)).gameObject;
        // Path 0 is a right triangle over the lower-left half of the 2 x 2 square around the
        // object's origin, area 2.
        triangle.AddComponent<PolygonCollider2D>().SetPath(0, new[] { new Vector2(-1, -1), new Vector2(1, -1), new Vector2(-1, 1) });
        triangle.AddComponent<UIPolygon>();
    }

    // U3
    static void ToolCursor()
    {
        ToolCamera();
        var cursor = Add<CursorLogic>("cursor");
        cursor.Cursor = ToolSprite("cursor", 32).texture;
        cursor.HotPointMultiply = new Vector2(0.5f, 0.5f);
        // Three frames of falling size: 32, 24 and 16 pixels.
        cursor.machin.AniSpritez = new[] { ToolSprite("cursor-0", 32), ToolSprite("cursor-1", 24), ToolSprite("cursor-2", 16) };
        cursor.gameObject.AddComponent<CursorDraw>().CursorLogic = cursor;
        Add<VirtualMouse>("pointer");
        Add<Test.MouseTester>("MouseTester");
    }

    // U4
    static void ToolDebug()
    {
        ToolCamera();
        var overlay = Add<CrossGame>("CrossGame");
        overlay.FPSTimer = new Trigger.Time { AutoRefresh = true };
        overlay.ui = Page("info", overlay.transform);
        overlay.systemInfo = Label("text", overlay.ui.transform, "");

        var debug = Add<DEBUG>("DEBUG");
        debug.KillAll = true;
        debug.SetName = "debug-flag";
        // The chained assignment sets both flags true.
        debug.SetGlobalBoolValue = debug.Execute = true;
        debug.Save = true;
        debug.SaveIndex = 3;
        var life = Add<Life>("crate");
        // Starts at full health, 3 of 3.
        life.HP = new LockFloat { max = 3, V = 3 };
        life.DieToBorn = Page("crate-broken", null);
        Add<Monster>("monster");
        Add<DEBUG_Efficacy>("DEBUG_Efficacy");

        var joystick = Add<DEBUG_Joystick>("DEBUG_Joystick");
        joystick.aControllerSetter = joystick.gameObject.AddComponent<ControllerSetter>();

        var views = Add<ViewManager>("ViewManager");
        views.up = ToolCamera("camera-up");
        views.down = ToolCamera("camera-down");
        views.wellCameraUp = views.up.gameObject.AddComponent<WellCamera>();
        views.wellCameraDown = views.down.gameObject.AddComponent<WellCamera>();
        var boss = Add<DEBUG_TestAlaskaBoss1>("DEBUG_TestAlaskaBoss1");
        boss.cameraGo = ToolCamera("camera-boss").gameObject;
        boss.cameraGo.AddComponent<WellCamera>();
        // The boss camera starts inactive.
        boss.cameraGo.SetActive(false);
        boss.go1 = Obj("player-1-ui");
        boss.go2 = Obj("player-2-ui");

        var canvas = ToolCanvas();
        var clips = Add<Test_ClipManager>("Test_ClipManager", canvas);
        // The equipped clip starts full at 6 of 6, the reserve at 2 of 12.
        clips.OneShotWeapen = new ClipManager { EquipClip = new LockFloat { max = 6, V = 6 }, ReserveClip = new LockFloat { max = 12, V = 2 } };
        clips.ShowInfomationText = Label("info", clips.transform, "");
        Btn("btn-get-5", canvas, "Get 5", clips.UICall_Get5Clip);
        Btn("btn-shot", canvas, "Shot", clips.UICall_Shot1Clip);
        var lab = Page("lab", null);
        lab.AddComponent<lab>();
        // The three test pages are made at the root; each button only switches its page on.
        Btn("btn-lab", canvas, "lab", () => lab.SetActive(true));
        var prices = Page("testCode", null);
        prices.AddComponent<testCode>();
        Btn("btn-prices", canvas, "testCode", () => prices.SetActive(true));
        var test2 = Page("Test2", null);
        test2.AddComponent<Test2>();
        Btn("btn-test2", canvas, "Test2", () => test2.SetActive(true));
    }

    // U5
    static void ToolDrawing()
    {
        ToolCamera();
        var polygon = Add<DrawByCode>("polygon");
        polygon.Side = 4;
        polygon.Length = 2;
        polygon.Thickness = 0.5f;
        polygon.Color1 = Color.red;
        polygon.Color2 = Color.yellow;
        var circle = Add<CircleLineDrawer>("circle");
        circle.aLineRenderer = circle.gameObject.AddComponent<LineRenderer>();
        circle.aDegree = 45;
        circle.Radius = 2;
        var shape = Obj("shape", null, typeof(PolygonCollider2D));
        // A four-sided shape: 3 wide at y 2, 1 wide at y 0, 2 high, so (3 + 1) / 2 x 2 = 4 square
        // units; z is 0 on every vertex.
        shape.AddComponent<MyMesh>().Vertex = new[] { new Vector3(0, 0), new Vector3(0, 2), new Vector3(3, 2), new Vector3(1, 0) };
        shape.AddComponent<EasyMyMesh>();
    }

    // U6: a 5 x 3 grid of blocks one unit apart, centred on the camera.
    static void ToolPath()
    {
        ToolCamera();
        for (int x = 0; x < 5; x++)
            for (int y = 0; y < 3; y++)
            {
                var block = Obj("block-" + x + "-" + y, null, typeof(SpriteRenderer), typeof(BoxCollider2D));
                // x - 2 and y - 1 put block (0, 0) at (-2, -1) and block (4, 2) at (2, 1).
                block.transform.position = new Vector3(x - 2, y - 1, 0);
                // Each of the 15 blocks gets a sprite of its own, 100 by 100.
                block.GetComponent<SpriteRenderer>().sprite = Blank("block", 100, 100);
                block.AddComponent<MapBlock>().spriteRenderer = block.GetComponent<SpriteRenderer>();
            }
    }
}
