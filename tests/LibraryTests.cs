/*
 * Tests the helper library on its own: scenes, sounds, resource loading and its caches, named
 * calls, object state tables, maths, random values, strings, game time, texture cuts and
 * background music. The constructor points UNITY_RESOURCES_PATH at a Resources folder under
 * DataPath. Tests write the files they need there, wav through TestData.Wav or plain text, and
 * load them by name without extension. Timed checks advance EngineHost by seconds or frames, then
 * look at what changed or was destroyed.
 */
using System;
using System.IO;
using System.Linq;
using geometry;
using UnityEngine;
using Xunit;

public class LibraryTests : EngineTest
{
    readonly string resources;

    /// <summary>
    /// The variable is process-wide and stays set after these tests; LevelTests clears it.
    /// </summary>
    public LibraryTests()
    {
        resources = Path.Combine(DataPath, "Resources");
        Directory.CreateDirectory(resources);
        Environment.SetEnvironmentVariable("UNITY_RESOURCES_PATH", resources);
    }

    [Fact]
    public void SceneHelperFindsCreatesRemovesAndGoes()
    {
        EngineHost.RegisterScene("A", () => new GameObject("inA"));
        EngineHost.RegisterScene("B", () => new GameObject("inB"));
        EngineHost.LoadScene("A");

        var c = scene.CreateOrKeep("Root/Mid/Leaf");
        // The same path returns the existing leaf rather than a new one, and Keep finds it by its
        // last name alone.
        Assert.Same(c, scene.CreateOrKeep("Root/Mid/Leaf"));
        Assert.Equal("Root", c.transform.parent.parent.name);
        Assert.Same(c, scene.Keep("Leaf"));

        // Removal waits for the end of the frame: Root is still found until Frame runs, and only
        // then is the leaf under it destroyed and compares false.
        scene.Remove("Root");
        Assert.True(scene.Contains("Root"));
        EngineHost.Frame();
        Assert.False(scene.Contains("Root"));
        Assert.False(c);

        new GameObject("twin"); new GameObject("twin");
        // Every object with the name goes, not only the first.
        scene.RemoveAllSameName("twin");
        EngineHost.Frame();
        Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == "twin");

        // Go switches after a frame and drops A's objects, and Restart reloads B. A name that was
        // never registered leaves B in place.
        scene.Go("B");
        EngineHost.Frame();
        Assert.Equal("B", scene.Name);
        Assert.False(scene.Contains("inA"));
        scene.Restart();
        EngineHost.Frame();
        Assert.True(scene.Contains("inB"));
        scene.Go("nowhere");
        EngineHost.Frame();
        Assert.Equal("B", scene.Name);
    }

    [Fact]
    public void SoundsPlayUnderTheListenerAndGoAfterTheClip()
    {
        TestData.Wav(resources, "hit", 0.5f);
        var listener = new GameObject("Listener", typeof(AudioListener));
        listener.transform.position = new Vector3(3, 4, 0);

        // The sound object is named sound_hit, parented to the listener and placed at its
        // position.
        var s = sound.Play("hit", 0f);
        Assert.Equal("sound_hit", s.name);
        Assert.Same(listener.transform, s.transform.parent);
        Assert.Equal(new Vector3(3, 4, 0), s.transform.position);
        Assert.True(s.isPlaying);
        // It outlives the 0.5 s clip: still there at 1.4 s, destroyed by 1.6 s. The PlayEasy
        // source is gone by 0.6 s.
        EngineHost.Seconds(1.4f);
        Assert.True(s);
        EngineHost.Seconds(0.2f);
        Assert.False(s);

        var clip = ResourceLoader.GetMusic("hit");
        var easy = sound.PlayEasy(clip);
        Assert.Same(clip, easy.clip);
        EngineHost.Seconds(0.6f);
        Assert.False(easy);
    }

    [Fact]
    public void ResourceLoaderLoadsAndItsCachesKeepTheirLimits()
    {
        File.WriteAllText(Path.Combine(resources, "note.txt"), "hello");
        Assert.Equal("hello", ResourceLoader.GetText("note").text);
        Assert.Null(ResourceLoader.GetText("missing"));

        // With Max 2, adding c evicts a, the oldest. Overwriting b does not renew it: adding d
        // then evicts b, and c stays.
        var cache = new ResourceLoader.ResourceCache<string> { Max = 2 };
        cache["a"] = "1"; cache["b"] = "2"; cache["c"] = "3";
        Assert.False(cache.Contain("a"));
        Assert.Equal("3", cache["c"]);
        cache["b"] = "22"; cache["d"] = "4";
        Assert.False(cache.Contain("b"));
        Assert.Equal("3", cache["c"]);

        int made = 0;
        // Max 1 keeps 10 and drops 20. The first Get returns 10; the second finds the pool empty
        // and calls the factory, which returns ++made, that is 1.
        var pool = new ResourceLoader.CycleCache<int>(() => ++made) { Max = 1 };
        pool.Recycle(10); pool.Recycle(20);
        Assert.Equal(10, pool.Get());
        Assert.Equal(1, pool.Get());
    }

    [Fact]
    public void ResourceByUrlEndsInANetworkErrorOffline()
    {
        // The first request gives an unusable entry, and a repeat request returns the same object.
        // One frame later the download has ended with an error, since .invalid names never
        // resolve, and the entry is usable.
        var first = ResourceLoader.GetResourceByURL("http://example.invalid/a.txt");
        Assert.False(first.Usable);
        Assert.Same(first, ResourceLoader.GetResourceByURL("http://example.invalid/a.txt"));
        EngineHost.Frame();
        var done = ResourceLoader.GetResourceByURL("http://example.invalid/a.txt");
        Assert.True(done.Usable);
        Assert.NotNull(done.Download.error);
    }

    class Receiver : CallableMonoBehaviour
    {
        public string got = "";
        /// <summary>
        /// AddComponent runs Awake at once, so both tables are filled before the first call.
        /// </summary>
        void Awake()
        {
            noArgMethodz["ping"] = () => got += "ping;";
            argMethodz["add"] = args => got += "add" + args.Length + ";";
        }
        void Hello(object[] args) { got += "hello" + args.Length + ";"; }
    }

    [Fact]
    public void WeakCallsReachOnlyWhatIsThere()
    {
        var go = new GameObject("r");
        var r = go.AddComponent<Receiver>();
        // Expected log: ping runs; add with two args logs add2; ping with an argument has no
        // argument form and does nothing; unknown names are ignored; Hello gets three args. Calls
        // to the destroyed object add nothing.
        basic.weakCall(go, "ping");
        basic.weakCall(go, "add", 1, 2);
        basic.weakCall(go, "ping", 1);
        basic.weakCall(go, "unknown");
        basic.weakSendMessage(go, "Hello", 1, 2, 3);
        basic.weakSendMessage(go, "Nobody");
        UnityEngine.Object.Destroy(go);
        EngineHost.Frame();
        basic.weakCall(go, "ping");
        Assert.Equal("ping;add2;hello3;", r.got);
    }

    [Fact]
    public void GameObjectTableOpensTheObjectsOfAState()
    {
        var a = new GameObject("A"); var b = new GameObject("B"); var c = new GameObject("C");
        var table = new GameObjectzControl.GameObjectTable
        {
            StringWithGameObjectzImpoter = new[] { a, b, c }.Select(g => new StringWithGameObject { name = g.name, Content = g }).ToArray(),
            StringWithNamez = new[] { new StringWithName { name = "menu", Content = "A,C" } },
        };
        // The menu list A,C opens A and C and shuts B, and OnlyOpenOne opens B and shuts the rest.
        // The list A, B, written with a space, throws instead.
        table.SetState("menu");
        Assert.Equal(new[] { true, false, true }, new[] { a, b, c }.Select(g => g.activeSelf));
        table.OnlyOpenOne("B");
        Assert.Equal(new[] { false, true, false }, new[] { a, b, c }.Select(g => g.activeSelf));
        Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => table.OnlyOpen("A, B"));
    }

    [Fact]
    public void MathRulesWrapClampAndMirror()
    {
        // Ring wraps into 0..9 inclusive, a span of ten: 12 - 10 = 2, -1 + 10 = 9, and 12.5 gives
        // 2.5.
        Assert.Equal(2, MathUtil.Ring(12, 0, 9));
        Assert.Equal(9, MathUtil.Ring(-1, 0, 9));
        Assert.Equal(2.5f, MathUtil.Ring(12.5f, 0, 9));
        // Mirror reflects at the bounds: 12 is 2 past 10, so the result is 8; -3 reflects to 3.
        Assert.Equal(8f, MathUtil.Mirror(12, 0, 10));
        Assert.Equal(3f, MathUtil.Mirror(-3, 0, 10));
        Assert.Equal(5, MathUtil.Lock(9, 0, 5));
        Assert.Equal(0f, MathUtil.Lock01(-2f));
        Assert.True(MathUtil.Lock01no1(1f) < 1f);
        Assert.True(MathUtil.InRange(5, 5, 1));
        // A value as far out as 200001 throws UnityException instead of wrapping.
        Assert.Throws<UnityException>(() => MathUtil.Ring(200001, 0, 9));
        // No clamping: (8 - 2) / (6 - 2) = 1.5.
        Assert.Equal(1.5f, MathUtil.InverseLerpUnscale(2, 6, 8));
    }

    [Fact]
    public void RandomHelpersStayInTheirRanges()
    {
        for (int i = 0; i < 200; i++)
        {
            // Value accepts its bounds in either order. CircleRing and BallRing return vectors of
            // exactly the given length.
            Assert.InRange(stochastic.Value(3, 1), 1, 3);
            Assert.InRange(stochastic.CircleRing(2f).magnitude, 1.999f, 2.001f);
            Assert.InRange(stochastic.BallRing(3f).magnitude, 2.999f, 3.001f);
        }
        var shuffled = stochastic.Shuffle(new[] { 1, 2, 3, 4 });
        Assert.Equal(new[] { 1, 2, 3, 4 }, shuffled.OrderBy(x => x));
        Assert.True(stochastic.InRange(5, 3, 1));
        Assert.False(stochastic.InRange(1, 6, 5));
        Assert.False(stochastic.Probability(0));
    }

    [Fact]
    public void StringsTimeTexturesAndQuit()
    {
        Assert.Equal(4, "abab".How("ab"));
        // The length is cut to what remains: from index 3 of hello only lo is left.
        Assert.Equal("lo", "hello".SubStringInLength(3, 10));
        Assert.Equal("a b", "a    b".OnlyOneSpace());

        // One frame first gives unscaledDeltaTime a value. Back negates it and Stop gives 0. The
        // static state is set back to Playing for later tests.
        EngineHost.Frame();
        GameTime.myTimeState = GameTime.MyTimeState.Back;
        Assert.Equal(-Time.unscaledDeltaTime, GameTime.delta);
        GameTime.myTimeState = GameTime.MyTimeState.Stop;
        Assert.Equal(0f, GameTime.delta);
        GameTime.myTimeState = GameTime.MyTimeState.Playing;

        var tex = new Texture2D(4, 4);
        tex.SetPixel(2, 1, Color.red);
        // The cut starts at (1, 1), so the red pixel at (2, 1) shows at (1, 0). A 2 by 2 rect at
        // (3, 3) runs past the 4 by 4 texture and throws.
        var cut = tex.Cut(new PixelRect(1, 1, 2, 2));
        Assert.Equal(2, cut.width);
        Assert.Equal(Color.red, cut.GetPixel(1, 0));
        Assert.Throws<ArgumentException>(() => tex.Cut(new PixelRect(3, 3, 2, 2)));

        Assert.True(report.isNull(null));
        game.Quit();
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void MusicFadesInAndCrossesToTheNextClip()
    {
        TestData.Wav(resources, "one", 5f);
        TestData.Wav(resources, "two", 5f);
        new GameObject("Listener", typeof(AudioListener));

        // Play fades in from 0: about half volume at 1 s, full by 2.2 s, and looping.
        var control = BGM.Play("one");
        var source = BGM.BGMObject.GetComponent<AudioSource>();
        Assert.Equal(0f, source.volume);
        Assert.Equal(AudioControl.State.Uping, BGM.nowState);
        EngineHost.Seconds(1f);
        Assert.InRange(source.volume, 0.4f, 0.6f);
        EngineHost.Seconds(1.2f);
        Assert.Equal(1f, source.volume);
        Assert.True(source.loop);

        // The old clip fades down first and is still one at 1 s. two takes over by 2.1 s, fades up
        // and reaches Stay within 2.1 s more.
        BGM.Play("two");
        Assert.Equal(AudioControl.State.Downing, control.NowState);
        EngineHost.Seconds(1f);
        Assert.Equal("one", source.clip.name);
        EngineHost.Seconds(1.1f);
        Assert.Equal("two", source.clip.name);
        Assert.Equal(AudioControl.State.Uping, control.NowState);
        EngineHost.Seconds(2.1f);
        Assert.Equal(AudioControl.State.Stay, control.NowState);

        // StrongPlay swaps at once at full volume. An empty name plays nothing and returns null.
        BGM.StrongPlay("one");
        Assert.Equal("one", source.clip.name);
        Assert.Equal(1f, source.volume);
        Assert.Null(BGM.Play(""));
    }
}
