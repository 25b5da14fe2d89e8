/*
 * These tests load small scenes and drive them through the engine host, then assert on component
 * state. Load registers the scenes, loads one and advances a frame. Click, Key and the host's
 * command line then act on the scene, and Frame or Seconds advance time before the checks. Some
 * tests build their objects directly, such as the music manager, the pixel drawer and the path
 * finder, without any scene. Game and engine statics that the debug and cursor scenes change are
 * put back in the explicit Dispose before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using geometry;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;
using Music = BackgroundMusicManager.BackgroundMusic;

// Sound (A2, A3), screen fitting (U1), UI effects (U2), cursor (U3), debug tools (U4), drawing (U5) and
// path finding (U6), through the small scenes of run/ToolScenes.cs.
public class ToolTests : EngineTest, IDisposable
{
    public ToolTests() { Environment.SetEnvironmentVariable("UNITY_RESOURCES_PATH", null); }

    // What the debug tools and the cursor leave behind in the game's and the engine's statics.
    void IDisposable.Dispose()
    {
        // Because this class lists IDisposable again, a call through the interface lands here
        // instead of on the base's public Dispose. The last line still runs the base cleanup.
        f.InTimeSave = true;
        f.DebugMode = false;
        // Only the key that the debug scene sets is removed; the base constructor clears the whole
        // table before each test.
        DataCenter.GlobalDataBoolTable.Remove("debug-flag");
        Cursor.visible = true;
        Dispose();
    }

    static void Load(string scene)
    {
        // After loading, a single frame is run, so every assertion sees the scene as it is after
        // one step of its components.
        Scenes.RegisterAll(false);
        EngineHost.LoadScene(scene);
        EngineHost.Frame();
    }

    /// <summary>
    /// GameObject.Find sees only active objects, so a missing or inactive name ends here in a
    /// NullReferenceException, not a failed assertion.
    /// </summary>
    static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    static void Click(string button)
    {
        // The listeners are invoked directly, not through pointer input, so a button's shape plays
        // no part. The triangle's button is pressed through Host instead, so that its shape is
        // what gets tested.
        Get<Button>(button).onClick.Invoke();
        EngineHost.Frame();
    }

    static void Key(KeyCode key)
    {
        // The key is held for exactly one frame and released on the next, so the scene sees both
        // its down edge and its up edge once.
        EngineHost.HeldKeys.Add(key);
        EngineHost.Frame();
        EngineHost.HeldKeys.Remove(key);
        EngineHost.Frame();
    }

    // What the game prints while the action runs.
    static string Printed(Action action)
    {
        // Console.Out is restored in finally, so an action that throws does not leave later output
        // captured.
        var saved = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(saved); }
        return output.ToString();
    }

    // Whether the action ends within five seconds; one that hangs is left running in the background.
    static bool Ends(Action action)
    {
        // The thread is a background thread, so a hung action cannot keep the test process alive.
        // Join returns false once the 5000 ms run out.
        var thread = new System.Threading.Thread(() => action()) { IsBackground = true };
        thread.Start();
        return thread.Join(5000);
    }

    /// <summary>
    /// Each music check reads the manager's single AudioSource, so only the clip now on top of its
    /// stack can be seen.
    /// </summary>
    static AudioSource Music { get { return BackgroundMusicManager.Instance.AS; } }

    // ---- A2, A3 ----

    [Fact]
    public void TheHigherMusicRequestPlaysAndTheLowerReturnsWhenItGoes()
    {
        Load("sound");
        Assert.Equal("calm", Music.clip.name);
        Click("btn-chase-start");
        Assert.Equal("chase", Music.clip.name);
        Assert.Equal(0.8f, Music.volume);
        // Chase plays for a second first, so the time check on calm shows that the returning clip
        // starts over rather than resuming.
        EngineHost.Seconds(1);
        Click("btn-chase-stop");
        Assert.Equal("calm", Music.clip.name);
        Assert.True(Music.isPlaying);
        Assert.True(Music.time < 0.1f);
        Assert.Equal(1f, Music.volume);
    }

    [Fact]
    public void ThePriorityStackKeepsOneEntryAClipAndTheNewestOfEqualPriorityOnTop()
    {
        SetBackgroundMusic.CreateBackgroundMusicManager();
        var manager = BackgroundMusicManager.Instance;
        AudioClip a = AudioClip.Create("a", 1000, 1, 1000, false), b = AudioClip.Create("b", 1000, 1, 1000, false), low = AudioClip.Create("low", 1000, 1, 1000, false);
        var first = new Music { aAudioClip = a, Priority = 1 };
        var bottom = new Music { aAudioClip = low, Priority = 0 };
        manager.AddNewBackgroundMusic(first);
        manager.AddNewBackgroundMusic(bottom);
        Assert.Equal(a, Music.clip);
        // This request has the same priority 1 as a, so as the newer of the two it goes on top.
        var same = new Music { aAudioClip = b, Priority = 1 };
        manager.AddNewBackgroundMusic(same);
        Assert.Equal(b, Music.clip);
        // Clip b is requested again at priority 0. It keeps one entry, now below a's priority 1,
        // so a plays again.
        manager.AddNewBackgroundMusic(new Music { aAudioClip = b, Priority = 0, volume = 0.5f });
        Assert.Equal(a, Music.clip);
        // Removing the request whose entry was replaced changes nothing. The checks below show
        // that b's newer entry survives this removal.
        manager.RemoveBackgroundMusic(same);
        Assert.Equal(a, Music.clip);
        // With a gone, b and low both have priority 0; b is newer, so it plays at its own 0.5
        // volume.
        manager.RemoveBackgroundMusic(first);
        Assert.Equal(b, Music.clip);
        Assert.Equal(0.5f, Music.volume);

        // A top request without a clip leaves the source with no clip and stopped, even though
        // lower entries still have clips.
        manager.AddNewBackgroundMusic(new Music { Priority = 5 });
        Assert.Null(Music.clip);
        Assert.False(Music.isPlaying);
    }

    [Fact]
    public void EachFixedSoundNameMakesItsSoundAndNoneOrNoListMakesNothing()
    {
        var change = ASoundManager.create(FixedSoundList.SoundName.change_scene);
        change.play();
        Assert.Equal("change_scene", change.audioSource.clip.name);
        Assert.True(change.audioSource.isPlaying);
        Assert.Null(ASoundManager.create(FixedSoundList.SoundName.none));
        ASoundManager.clear();
        EngineHost.Frame();
        // clear takes effect after a frame, and then the manager converts to false, as a destroyed
        // Unity object does.
        Assert.False(change);

        EngineHost.Reset();
        // Resources are pointed at the test's own folder, which holds no sound files, so create
        // yields null for a name that normally loads.
        Environment.SetEnvironmentVariable("UNITY_RESOURCES_PATH", DataPath);
        try { Assert.Null(ASoundManager.create(FixedSoundList.SoundName.C1_door)); }
        finally { Environment.SetEnvironmentVariable("UNITY_RESOURCES_PATH", null); }
    }

    // ---- U1 ----

    static void AtScreen(string resolutions)
    {
        // The engine is reset before the variable is set, so the scene that loads next reads the
        // new resolution list.
        EngineHost.Reset();
        Environment.SetEnvironmentVariable("UNITY_SCREEN_RESOLUTIONS", resolutions);
        Load("screen-fit");
    }

    [Fact]
    public void TheUiFitsASmallAndAWideScreenAndFullScreenToggles()
    {
        // The finally clears the resolution list, so later tests start from the default screen.
        try
        {
            AtScreen("640x480,800x600");
            Assert.Equal(new Vector2(640, 360), new Vector2(Screen.width, Screen.height));
            Assert.Equal(new Vector2(640, 360), Get<RectTransform>("background").sizeDelta);
            // The title's scale matches the screen width over 1280: 640 gives 0.5 here, and 1920
            // gives 1.5 after the full-screen toggle.
            Assert.Equal(0.5f, Get<RectTransform>("title").localScale.x);
            float fit = Get<RectTransform>("window").localScale.x;
            Assert.InRange(fit, 0.63f, 0.64f);
            Assert.True(Get<MaxWidthHeight>("window").toFit);
            Assert.Equal(new Vector3(101.22f, 50.56f, 0), Get<RectTransform>("icon").position);
            Assert.Equal(1f, Get<RectTransform>("icon").localScale.z);

            AtScreen("1280x720,1920x1080,2560x1080");
            Assert.Equal(1280, Screen.width);
            Assert.Equal(1f, Get<RectTransform>("window").localScale.x);
            Assert.True(Get<Image>("no").enabled);
            Click("btn-fullscreen");
            EngineHost.Frame();
            Assert.True(Screen.fullScreen);
            Assert.Equal(new Vector2(1920, 1080), Get<RectTransform>("background").sizeDelta);
            Assert.Equal(1.5f, Get<RectTransform>("title").localScale.x);
            Assert.True(Get<Image>("yes").enabled);
            Assert.False(Get<Image>("no").enabled);
        }
        finally { Environment.SetEnvironmentVariable("UNITY_SCREEN_RESOLUTIONS", null); }
    }

    // ---- U2 ----

    [Fact]
    public void TheUiEffectsChangeAlphaPositionSizeMaskAndChoice()
    {
        Load("ui-effects");
        EngineHost.Seconds(0.5f);
        // Load's frame plus 0.5 s at 0.02 s a frame makes 26 frames, or 0.52 s. The panel loses
        // 0.5 alpha a second, from 1 down to 0.74, and the glow's alpha is the sine of that same
        // 0.52.
        Assert.Equal(1 - 0.5f * 0.02f * 26, Get<CanvasGroup>("panel").alpha, 3);
        Assert.Equal(1, Get<EasyUGUIAnimation>("blink").Direction);
        Assert.Equal(Mathf.Sin(0.52f), Get<SpriteRenderer>("glow").color.a, 2);
        var monster = GameObject.Find("monster").transform;
        Assert.Equal(Camera.main.WorldToScreenPoint(monster.position), Get<Transform>("monster-label").position);

        var bar = Get<ScaleBar>("hp-bar");
        Assert.Equal(20, bar.GetComponent<RectTransform>().sizeDelta.x);
        Assert.True(bar.InsideValueBar.gameObject.activeSelf);
        bar.Value.V = 5;
        EngineHost.Frame();
        // Setting the value to 5 widens the bar from 20 to 100 and hides the inner bar.
        Assert.Equal(100, bar.GetComponent<RectTransform>().sizeDelta.x);
        Assert.False(bar.InsideValueBar.gameObject.activeSelf);

        var renderer = Get<SpriteRenderer>("mask");
        // Only the renderer's sprite is swapped; after one frame the mask has copied it.
        renderer.sprite = Scenes.Blank("light-cone-2");
        EngineHost.Frame();
        Assert.Equal("light-cone-2", Get<SpriteMask>("mask").sprite.name);

        var combo = Get<Dropdown>("resolution");
        Assert.Empty(combo.options);
        // The dropdown starts with no options until the resolution list is added, and option 1
        // reads "1024x768 (60Hz)".
        combo.AddOptions(bgwComboBox.GetResolutionz());
        combo.value = 1;
        Assert.Equal("1024x768 (60Hz)", combo.captionText.text);

        var player = new GameObject("player");
        // The player stays inactive, so its control component does not update by itself; the roll
        // timer is started by hand on the next lines.
        player.SetActive(false);
        var roll = new GameObject("roll").AddComponent<RollUI>();
        roll.aPlayerControl = player.AddComponent<PlayerControl>();
        roll.CircleImage = roll.gameObject.AddComponent<Image>();
        roll.aPlayerControl.RollTimer.RefreshTrigger();
        EngineHost.Seconds(0.25f);
        // 0.25 s at 0.02 s a frame rounds up to 13 frames, so the circle drains by 0.02 a frame to
        // 0.74.
        Assert.Equal(1 - 13 * 0.02f, roll.CircleImage.fillAmount, 3);
    }

    [Fact]
    public void MeshEffectsChangeTheVerticesAndUiPolygonHitsOnlyItsShape()
    {
        Load("ui-effects");
        var skewed = EngineHost.CanvasVertices(Get<Image>("skewed"));
        Assert.Equal(new Vector3(50, 45, 0), skewed[2]);
        Assert.Equal(new Vector3(-50, -45, 0), skewed[0]);

        var effect = Get<BGWUIEffect>("recorded");
        Assert.Equal(6, effect.positionList.Count);
        Assert.Equal(new Vector2(-10, -5), effect.positionList[0]);
        // With write set, the recorded list overrides the mesh. Disabling the effect afterwards
        // brings back the recorded (-10,-5), which shows the edit never replaced the graphic's own
        // vertices.
        effect.positionList[0] = new Vector2(-20, -20);
        effect.write = true;
        effect.graphic.SetVerticesDirty();
        EngineHost.Frame();
        Assert.Equal(new Vector3(-20, -20, 0), EngineHost.CanvasVertices(effect.graphic)[0]);
        effect.enabled = false;
        EngineHost.Frame();
        Assert.Equal(new Vector3(-10, -5, 0), EngineHost.CanvasVertices(effect.graphic)[0]);

        // The triangle's button is pressed by a click inside its shape only.
        Mouse(0.5f, 0.5f);
        Host("click btn-triangle");
        Assert.Null(GameObject.Find("triangle-pressed"));
        // (0.5, 0.5) lies outside the triangle's shape in world units, and (-0.5, -0.5) lies
        // inside it.
        Mouse(-0.5f, -0.5f);
        Host("click btn-triangle");
        Assert.NotNull(GameObject.Find("triangle-pressed"));
    }

    static void Mouse(float x, float y)
    {
        var p = Camera.main.WorldToScreenPoint(new Vector3(x, y));
        // The string is formatted with the invariant culture, so the coordinates always use a dot
        // as the decimal separator, whatever culture the tests run under.
        Host(FormattableString.Invariant($"mouse {p.x} {p.y}"));
    }

    // ---- U3 ----

    [Fact]
    public void TheMouseMovesAndClicksTheSoftwareCursor()
    {
        Load("cursor");
        EngineHost.MousePosition = new Vector3(100, 200);
        EngineHost.Frame();
        Assert.False(Cursor.visible);
        var drawn = EngineHost.GuiTextures.Single();
        // GUI space counts y from the top. On this 1080-pixel-tall screen, mouse y 200 becomes
        // 880, and the 32-pixel cursor centred on the pointer starts 16 back, at (84, 864).
        Assert.Equal(new Rect(84, 864, 32, 32), drawn.Key);
        Assert.Equal((Vector2)Camera.main.ScreenToWorldPoint(new Vector3(100, 200)), (Vector2)Get<Transform>("pointer").position);
        var tester = Get<Test.MouseTester>("MouseTester");
        Assert.Equal(new Vector2(100, 880), tester.Pixel);
        Assert.Equal(new Vector2(100, 200), tester.World);

        EngineHost.HeldMouseButtons.Add(0);
        // Holding a button across one frame prints the down moment, and clearing it prints the up
        // moment on the next frame.
        Assert.Contains("mouse.button.DownMoment.Left", Printed(EngineHost.Frame));
        Assert.True(tester.Left);
        EngineHost.HeldMouseButtons.Clear();
        Assert.Contains("mouse.button.UpMoment.Left", Printed(EngineHost.Frame));
        EngineHost.Axes["Mouse ScrollWheel"] = 0.1f;
        Assert.Contains("MomentTrigger", Printed(EngineHost.Frame));
        Assert.Equal(0.1f, tester.Wheel);

        // Ten frames a second: a tenth of a second shows the next sprite.
        var frame = EngineHost.GuiTextures.Single().Value.width;
        EngineHost.Seconds(0.1f);
        // A tenth of a second is five frames at the default step, enough for the animation to move
        // to the next sprite.
        Assert.NotEqual(frame, EngineHost.GuiTextures.Single().Value.width);
        EngineHost.Seconds(1);
        Assert.Equal(16, EngineHost.GuiTextures.Single().Value.width);
    }

    // ---- U4 ----

    [Fact]
    public void F1ShowsTheOverlayWithCpuMemoryAndFps()
    {
        Load("debug");
        var overlay = Get<CrossGame>("CrossGame");
        Assert.False(overlay.ui.activeSelf);
        Key(KeyCode.F1);
        Assert.True(overlay.ui.activeSelf);
        EngineHost.Seconds(1.1f);
        // The FPS reads 50.0 because each frame advances 0.02 s. The 1.1 s gives the overlay more
        // than a full second to refresh.
        Assert.Matches(new Regex(@"^ＣＰＵ：(100|\d?\d)\.\d%\nＲＡＭ：\d+\.00MB\nＦＰＳ：50\.0$"), overlay.systemInfo.text);
        Key(KeyCode.F1);
        Assert.False(overlay.ui.activeSelf);
    }

    [Fact]
    public void TheDebugSwitchesActOnTheFirstFrame()
    {
        Load("debug");
        Assert.Null(GameObject.Find("DEBUG"));
        Assert.Null(GameObject.Find("crate"));
        Assert.NotNull(GameObject.Find("crate-broken"));
        Assert.Null(GameObject.Find("monster"));
        Assert.True(DataCenter.GlobalDataBoolTable["debug-flag"]);
        Assert.True(f.boolBook["save-block-3:exist"]);
        Assert.Equal("debug", f.stringBook["save-block-3:player-scene-name"]);
        Assert.True(File.Exists(Path.Combine(DataPath, "screen-3.png")));

        // This scene holds only a DEBUG with SaveIndex 4. It is loaded with Q already held, and
        // the check below shows block 4 is saved on the first frame.
        EngineHost.RegisterScene("q", () => new GameObject("DEBUG").AddComponent<DEBUG>().SaveIndex = 4);
        EngineHost.HeldKeys.Add(KeyCode.Q);
        EngineHost.LoadScene("q");
        EngineHost.Frame();
        Assert.True(f.boolBook["save-block-4:exist"]);
    }

    [Fact]
    public void TheOtherDebugToolsDoWhatTheirCodeDoes()
    {
        Load("debug");
        EngineHost.Frame();
        Assert.True(Get<Camera>("camera-boss").enabled);
        Assert.False(Get<Camera>("camera-up").enabled);
        Assert.Null(GameObject.Find("player-1-ui"));
        EngineHost.HeldKeys.Add(KeyCode.D);
        EngineHost.Frame();
        // D is still held when the frame runs, so the debug joystick reads x as 1.
        Assert.Equal(1, Get<DEBUG_Joystick>("DEBUG_Joystick").x);

        Click("btn-get-5");
        Assert.Equal("無名武器:6/6/7/12", Get<Text>("info").text);
        Click("btn-shot");
        // One shot takes one from the first of the weapon's four numbers.
        Assert.Equal("無名武器:5/6/7/12", Get<Text>("info").text);

        var prices = Printed(() => Click("btn-prices")).Split('\n');
        Assert.Equal(new[] { "0", "0.05", "0.1" }, prices.Take(3).Select(p => p.Trim()));
        Assert.Equal(4, Regex.Matches(Printed(() => Click("btn-lab")), @"\d\d:\d\d:\d\d\.\d+").Count);

        EngineHost.FrameStep = 0.1f;
        // A 0.1 s step is 10 FPS, which prints the low-FPS warning. The finally puts back 0.02 s,
        // the step the other timings here assume.
        try { Assert.Contains("FPS過低，已經低於10.0", Printed(EngineHost.Frame)); }
        finally { EngineHost.FrameStep = 0.02f; }

        var test2 = Printed(() => { Click("btn-test2"); EngineHost.Seconds(3); });
        Assert.Equal(0f, Time.timeScale);
        // Carriage returns are removed first, so the "a" line check works with either line ending.
        Assert.DoesNotContain("a\n", test2.Replace("\r", ""));
        Assert.True(test2.Split('\n').Count(l => l.Trim() == "b") > 100);
    }

    // ---- U5 ----

    [Fact]
    public void TheDrawersProduceTheirVertices()
    {
        Load("drawing");
        var polygon = Get<DrawByCode>("polygon");
        Assert.Equal(new Vector2(2, 0), polygon.Beta[0]);
        Assert.Equal(new Vector2(0, 1.5f), polygon.Alpha[1], new VectorEq());
        Assert.Equal(4, polygon.Alpha.Count);
        var line = Get<LineRenderer>("circle");
        Assert.Equal(9, line.positionCount);
        // A 45-degree step gives nine points, from 0 up to 360 degrees inclusive, so the last
        // point closes back at (2, 0) on the radius-2 circle.
        Assert.Equal(new Vector3(2, 0), line.GetPosition(8), new VectorEq());
        Assert.Equal(new[] { new Vector2(0, 0), new Vector2(0, 2), new Vector2(3, 2), new Vector2(1, 0) }, Get<PolygonCollider2D>("shape").GetPath(0));

        // The corners are local: the object's matrix places them.
        polygon.transform.position = new Vector3(1, 1, 0);
        EngineHost.Frame();
        // Beta[0] stays at (2, 0) after the move, so the drawer's corners stay in local space.
        Assert.Equal(new Vector2(2, 0), polygon.Beta[0]);
        // A negative step goes round the other way.
        var circle = Get<CircleLineDrawer>("circle");
        // At -45 degrees a step, the nine points run clockwise: index 2 sits at -90 degrees, (0,
        // -2). Ends turns a redraw that never finishes into a failed check instead of a hung run.
        circle.aDegree = -45;
        circle.Updating = true;
        Assert.True(Ends(EngineHost.Frame));
        Assert.Equal(9, line.positionCount);
        Assert.Equal(new Vector3(0, -2), line.GetPosition(2), new VectorEq());
        Assert.Equal(new Vector3(2, 0), line.GetPosition(8), new VectorEq());
    }

    /// <summary>
    /// Vectors closer than 1e-4 count as equal. Every hash is 0, so any two vectors reach Equals.
    /// </summary>
    class VectorEq : IEqualityComparer<Vector2>, IEqualityComparer<Vector3>
    {
        public bool Equals(Vector2 a, Vector2 b) { return (a - b).magnitude < 1e-4f; }
        public bool Equals(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-4f; }
        public int GetHashCode(Vector2 v) { return 0; }
        public int GetHashCode(Vector3 v) { return 0; }
    }

    static string Picture(Texture2D t)
    {
        var rows = new List<string>();
        // Rows are built from the top y down, so the string reads like the picture. Only pixels
        // that are exactly red become '#'.
        for (int y = t.height - 1; y >= 0; y--)
            rows.Add(new string(Enumerable.Range(0, t.width).Select(x => t.GetPixel(x, y) == Color.red ? '#' : '.').ToArray()));
        return string.Join("\n", rows);
    }

    [Fact]
    public void PixelDrawerDrawsLinesTrianglesAndFillsAndSkipsWhatFallsOutside()
    {
        var texture = new Texture2D(6, 5);
        var drawer = new PixelDrawer(texture);
        drawer.StartBuffer();
        drawer.SetColor(Color.red);
        drawer.DrawLine(0, 0, 4, 0);
        drawer.FillTriangle(new Vector2(1, 1), new Vector2(5, 1), new Vector2(1, 4));
        drawer.FillRectangle(new Vector2(6, 4), 2, 2);
        drawer.Apply();
        // A line leaves out its first point, so the triangle's rows start one pixel in; the square's
        // half past the right edge is not drawn.
        Assert.Equal(
            ".#...#\n" +
            "..#..#\n" +
            "..##..\n" +
            "..###.\n" +
            ".####.", Picture(texture));
        // (6, 0) lies past the 6-pixel width and reads as clear; (5, 3) lies inside the square's
        // clipped corner.
        Assert.Equal(Color.clear, drawer.GetPixel(6, 0));
        Assert.Equal(Color.red, drawer.GetPixel(5, 3));

        // A top corner past the middle of a row: the fill ends on the last row its edges reach.
        drawer.SetColor(Color.clear);
        // A 6-by-5 clear rectangle at (3, 2) wipes the whole texture before the second triangle is
        // drawn.
        drawer.FillRectangle(new Vector2(3, 2), 6, 5);
        drawer.SetColor(Color.red);
        // The apex at y 3.6 passes the middle of row 3. The picture below shows that row 3 gets
        // only its left pixel and row 4 stays empty.
        Assert.True(Ends(() => drawer.FillTriangle(new Vector2(0, 0), new Vector2(4, 0), new Vector2(0, 3.6f))));
        drawer.Apply();
        Assert.Equal(
            "......\n" +
            "#.....\n" +
            ".#....\n" +
            ".##...\n" +
            ".###..", Picture(texture));
    }

    [Fact]
    public void CutAndSpriteToTextureCopyAPixelRectangle()
    {
        var texture = new Texture2D(8, 8);
        texture.SetPixel(3, 2, Color.red);
        var cut = texture.Cut(new PixelRect { x = 2, y = 2, w = 3, h = 2 });
        Assert.Equal(3, cut.width);
        // The cut starts at (2, 2), so source pixel (3, 2) lands at (1, 0) in the 3-wide copy.
        Assert.Equal(Color.red, cut.GetPixel(1, 0));
        var sprite = Sprite.Create(texture, new Rect(3, 2, 2, 2), Vector2.zero);
        Assert.Equal(Color.red, SpriteToTextureMachine.SpriteToTexture(sprite).GetPixel(0, 0));
        // A rectangle from x 7 with width 2 runs past the 8-pixel width, and Cut throws.
        Assert.Throws<ArgumentException>(() => texture.Cut(new PixelRect { x = 7, y = 0, w = 2, h = 2 }));
    }

    // ---- U6 ----

    // The blocks as a graph: each block that is not a wall (black), linked to its non-wall neighbours.
    static Dictionary<MapBlock, mapNode<MapBlock>> Grid()
    {
        // The neighbour test uses exact distance 1, which works because blocks sit on whole-number
        // positions. A block is never its own neighbour, since that distance is 0.
        var nodes = UnityEngine.Object.FindObjectsOfType<MapBlock>().Where(b => b.spriteRenderer.color != Color.black)
            .ToDictionary(b => b, b => new mapNode<MapBlock> { data = b });
        foreach (var a in nodes.Values)
            a.neighbors.AddRange(nodes.Values.Where(b => (a.data.transform.position - b.data.transform.position).magnitude == 1));
        return nodes;
    }

    static void ClickBlock(int x, int y, int times)
    {
        // Block (x, y) sits at world (x-2, y-1). The press count picks what a block becomes: this
        // test uses two presses for the start, three for the end and one for a wall.
        Mouse(x - 2, y - 1);
        for (int i = 0; i < times; i++) Host("press left");
    }

    [Fact]
    public void ClickedBlocksSetTheEndsAndThePathGoesAroundAWallOrNotAtAll()
    {
        Load("path");
        ClickBlock(0, 1, 2);
        ClickBlock(4, 1, 3);
        ClickBlock(2, 1, 1);
        ClickBlock(2, 2, 1);
        var grid = Grid();
        var start = grid.Keys.Single(b => b.isStart);
        var end = grid.Keys.Single(b => b.isEnd);
        var path = new mapNodePathFinding<MapBlock>().getPath(grid[start], grid[end]);
        // Walls at (2, 1) and (2, 2) force the detour (0,1), (1,1), (1,0), (2,0), (3,0), (3,1),
        // (4,1): seven nodes, where the straight path would take five.
        Assert.Equal(7, path.Count);
        Assert.Equal(start, path[0].data);
        Assert.Contains(path, node => node.data.name == "block-2-0");
        foreach (var node in path) node.data.setSpecialPathType();
        // Marking the path keeps the end flag, so an end block can be both path and end.
        Assert.True(end.isPath);
        Assert.True(end.isEnd);

        ClickBlock(2, 0, 1);
        grid = Grid();
        // With (2, 0) also walled, no link crosses column 2, and getPath returns null.
        Assert.Null(new mapNodePathFinding<MapBlock>().getPath(grid[start], grid[end]));
    }

    [Fact]
    public void PathFindingKeepsTheShortestAndFollowsLinksOneWay()
    {
        var n = Enumerable.Range(0, 5).Select(i => new mapNode<int> { data = i }).ToArray();
        n[0].neighbors.AddRange(new[] { n[1], n[3] });
        n[1].neighbors.Add(n[2]);
        n[2].neighbors.Add(n[4]);
        n[3].neighbors.Add(n[4]);
        var finder = new mapNodePathFinding<int>();
        // The route 0, 1, 2, 4 takes three links and 0, 3, 4 takes two, so the shorter one is
        // returned.
        Assert.Equal(new[] { 0, 3, 4 }, finder.getPath(n[0], n[4]).Select(x => x.data));
        // Links run only from the list's owner to its neighbours, so there is no way back from 4
        // to 0.
        Assert.Null(finder.getPath(n[4], n[0]));
        // A start that is also the goal gives a one-node path.
        Assert.Equal(new[] { 2 }, finder.getPath(n[2], n[2]).Select(x => x.data));
    }
}
