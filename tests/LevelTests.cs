/*
 * Drives the two PC levels with held keys and checks movement, survey objects, the door, the pause
 * menu, damage and death, the HUD, split-screen cameras and a few small value types. Each test
 * starts a new game through Enter, which waits 1.6 s; the first test shows that control only
 * arrives then. Key, Place and Prompt carry all input and reading of the action box. The
 * constructor resets the shared static tables, and Dispose restores the save flags before
 * EngineTest tears down.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The PC levels (alaska-cabin-01, alaska-door), entered as the menus enter them (GameFlow), driven by keys.
public class LevelTests : EngineTest, IDisposable
{
    /// <summary>
    /// Reads PlayerControl.The on every use, so after a restart or a second Enter it names the new
    /// player; GM does the same for GameManager.The, which the death test relies on when it
    /// compares managers.
    /// </summary>
    static PlayerControl P { get { return PlayerControl.The; } }
    static GameManager GM { get { return GameManager.The; } }

    // A new game into slot 2 (1P) or 12 (2P) of the cabin, or at the choose door; past the start canvas.
    static void Enter(bool door = false, bool twoPlayers = false, float wait = 1.6f)
    {
        // Registering again on every call lets one test call Enter twice, as the split-view test
        // does.
        Scenes.RegisterAll(false);
        // MainMenu is only a bare root here, so leaving through the Escape menu has a scene to
        // reach.
        EngineHost.RegisterScene("MainMenu", () => new GameObject("menu-root"), 1f);
        // The mode must be in the table before the game starts; in 2P slot 2 becomes 12, the
        // ten-slot offset that getRealIndex also applies (3 becomes 13).
        if (twoPlayers) DataCenter.GlobalDataFloatTable["GameManager.mode"] = (int)GameManager.Mode.twoPlayer;
        if (door) GameFlow.startNewGameAtChooseDoor(); else GameFlow.startNewGameAtStandard(twoPlayers ? 12 : 2);
        EngineHost.Frame();
        EngineHost.Seconds(wait);
    }

    /// <summary>
    /// Holds the key for the given frames, then releases it and runs one more frame. Without that
    /// frame, two Key calls in a row would leave the key held across both, and the second press
    /// would never count as new.
    /// </summary>
    static void Key(KeyCode key, int frames = 1)
    {
        EngineHost.HeldKeys.Add(key);
        EngineHost.Frames(frames);
        EngineHost.HeldKeys.Remove(key);
        EngineHost.Frame();
    }

    // Puts the player at (x, y), once the survey key's cool-down (0.3 s) is over.
    static void Place(float x, float y = 0)
    {
        P.transform.position = new Vector3(x, y, 0);
        EngineHost.Seconds(0.3f);
    }

    // A new run, booted in English with the game's own Resources: the tables kept for the whole run start empty.
    public LevelTests()
    {
        // Environment variables are process-wide and LibraryTests points this one at a temporary
        // folder, so it is cleared before any level loads.
        Environment.SetEnvironmentVariable("UNITY_RESOURCES_PATH", null);
        LanguageSystem.NowLanguage = "English";
        // Both tables are static and outlive scenes, so entries such as cabin-lamp-1 or
        // GameManager.mode would leak into the next test.
        DataCenter.GlobalDataBoolTable.Clear();
        DataCenter.GlobalDataFloatTable.Clear();
    }

    /// <summary>
    /// Returns null while the action box is hidden, so a prompt assertion fails instead of reading
    /// stale text.
    /// </summary>
    static string Prompt { get { return P.EBox.activeSelf ? P.EBoxText.text : null; } }
    static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

    // Saving leaves the store in hand-save mode with logging on; the next test starts as a new run does.
    public new void Dispose()
    {
        f.InTimeSave = true;
        f.DebugMode = false;
        base.Dispose();
    }

    [Fact]
    public void EnteringALevelSavesTheSlotPlacesThePlayerAndGivesControlAfterTheStartCanvas()
    {
        Scenes.RegisterAll(false);
        GameFlow.startNewGameAtStandard(2);
        // Set after the start call but before the first frame, so the level reads it when placing
        // the player and then empties it.
        GameManager.PlayerGoToPosition = "arrive-from-door";
        EngineHost.Frame();
        EngineHost.Seconds(0.5f);
        // Added before the autosave at about 1.1 s, so the slot stores it and justLoad can bring
        // it back.
        P.HasItems.Add("key");
        Assert.Equal(new Vector3(33, 0, 0), P.transform.position);
        Assert.Equal("", GameManager.PlayerGoToPosition);
        Assert.Equal(ViewManager.ViewCameraType.down, ViewManager.active.Type);
        Assert.False(P.Controllable);
        Assert.Equal(GameManager.State.IntoScene, GM.aState);
        Assert.True(GM.SaveUI.activeSelf);

        // At 1.1 s slot 2 is written: the exist flag, the scene name, the float table's first key
        // and a screenshot named after the slot.
        EngineHost.Seconds(0.6f);
        Assert.True(f.boolBook["save-block-2:exist"]);
        Assert.Equal("alaska-cabin-01", f.stringBook["save-block-2:player-scene-name"]);
        Assert.Equal("GameManager.mode", f.stringBook["save-block-2:global-data-float-table-0-key"]);
        Assert.True(File.Exists(Path.Combine(DataPath, "screen-2.png")));
        Assert.False(P.Controllable);

        // At 1.6 s control is given, which is the figure used as Enter's default wait.
        EngineHost.Seconds(0.5f);
        Assert.True(P.Controllable);
        Assert.Equal(GameManager.State.GameWorld, GM.aState);

        // The slot keeps the player's items, and loading it gives them back.
        P.HasItems.Clear();
        new SaveSystem { SaveBlockIndex = 2 }.justLoad();
        Assert.Equal(new[] { "key" }, P.HasItems);
        // A player placed outside any room is registered all the same.
        var outside = UnityEngine.Object.Instantiate(P.gameObject).GetComponent<PlayerControl>();
        Assert.Same(outside, P);
        // With separating allowed, Space holds of 40 and then 55 frames, each followed by a
        // release frame, must set SeparateReal on the copy.
        DataCenter.GlobalDataBoolTable["PlayerControl.canUseSeparate"] = true;
        Key(KeyCode.Space, 40);
        Key(KeyCode.Space, 55);
        Assert.True(outside.SeparateReal);
    }

    [Fact]
    public void ThePlayerRunsFacesJumpsOntoTheShelfDropsThroughSquatsAndRolls()
    {
        Enter();
        // 30 held frames plus the release frame take the player from 0 to x 1.8.
        Key(KeyCode.D, 30);
        Assert.Equal(1.8f, P.transform.position.x, 2);
        // A short A press is enough to turn: localScale.x flips to -1.
        Key(KeyCode.A, 5);
        Assert.Equal(-1, P.transform.localScale.x);
        Place(6);
        Key(KeyCode.Space);
        Assert.True(P.GetPlayerRigidbody2D.velocity.y > 0);
        EngineHost.Seconds(1.2f);
        // After 1.2 s the player stands at y 2, with the shelf as OnTheGround.
        Assert.Equal(2, P.transform.position.y, 3);
        Assert.Equal("shelf", P.OnTheGround.name);

        // Two S presses with no pause between them drop through the shelf; the one-way test shows
        // that single presses 0.4 s apart do not.
        Key(KeyCode.S);
        Key(KeyCode.S);
        EngineHost.Seconds(0.6f);
        Assert.Equal(0, P.transform.position.y, 3);
        Assert.Null(P.OnTheGround);

        EngineHost.HeldKeys.Add(KeyCode.S);
        EngineHost.Frames(10);
        Assert.True(P.aThreePartAniamtorController.CheckFullState("down"));
        EngineHost.HeldKeys.Clear();
        // L rolls: the player ducks at once and is standing at x 4 after 0.6 s.
        Key(KeyCode.L);
        Assert.True(P.aThreePartAniamtorController.CheckFullState("duck"));
        EngineHost.Seconds(0.6f);
        Assert.Equal(4, P.transform.position.x, 2);
        Assert.True(P.aThreePartAniamtorController.CheckFullState("stand"));
    }

    [Fact]
    public void SurveyObjectsPromptAndAreUsedWithE()
    {
        Enter();
        Place(12);
        Assert.Equal("CLIMB", Prompt);
        Key(KeyCode.E);
        Assert.Equal(PlayerControl.State.Climb, P.aState);
        // Gravity is off while climbing, so the player hangs on the ladder; 25 frames of W reach y
        // 1.
        Assert.Equal(0, P.GetPlayerRigidbody2D.gravityScale);
        Key(KeyCode.W, 25);
        Assert.Equal(1, P.transform.position.y, 2);

        Place(16);
        Assert.Equal("HIDE", Prompt);
        Key(KeyCode.E);
        EngineHost.Seconds(0.4f);
        Assert.Equal(PlayerControl.State.Hide, P.aState);
        Assert.Equal("OUT", Prompt);
        EngineHost.Seconds(0.5f);
        Key(KeyCode.E);
        EngineHost.Seconds(0.4f);
        Assert.Equal(PlayerControl.State.Normal, P.aState);
        Assert.True(P.Controllable);

        Place(-3);
        Assert.Equal("TAKE", Prompt);
        Key(KeyCode.E);
        Assert.Equal(PlayerControl.State.CarryObject, P.aState);
        // Carrying hides P.Oil, and J sets the can down where the player stands, so moving to x -1
        // first leaves it at x -1.
        Assert.False(P.Oil.gameObject.activeSelf);
        Place(-1);
        Key(KeyCode.J);
        Assert.Equal(PlayerControl.State.Normal, P.aState);
        Assert.Equal(-1, GameObject.Find("oil-can").transform.position.x);

        Place(19);
        Assert.Equal("USE", Prompt);
        var lamp = GameObject.Find("cabin-lamp-1");
        // The lamp object and its cabin-lamp-1 table entry flip together. The 0.4 s wait before
        // the second E outlasts the 0.3 s cool-down.
        Key(KeyCode.E);
        Assert.False(lamp.activeSelf);
        Assert.False(DataCenter.GlobalDataBoolTable["cabin-lamp-1"]);
        EngineHost.Seconds(0.4f);
        Key(KeyCode.E);
        Assert.True(lamp.activeSelf);
        Assert.True(DataCenter.GlobalDataBoolTable["cabin-lamp-1"]);

        // Into the pipe behind its animation, crawling at the far end, and out again at its exit gate.
        Place(23);
        Assert.Equal("ENTER", Prompt);
        Key(KeyCode.E);
        // The player is hidden during the entry, then back after 0.7 s at (23, -4), crawling, with
        // the pipe mask shown.
        Assert.False(P.gameObject.activeSelf);
        EngineHost.Seconds(0.7f);
        Assert.Equal(new Vector3(23, -4, 0), P.transform.position);
        Assert.Equal(PlayerControl.State.Crawl, P.aState);
        Assert.True(GM.VentilationPipeWhenOnMask.activeSelf);
        // Its ends hold the player in.
        Key(KeyCode.A, 100);
        Assert.InRange(P.transform.position.x, 21, 22);
        Key(KeyCode.D, 200);
        Assert.InRange(P.transform.position.x, 31, 32);
        Assert.Equal(-4, P.transform.position.y, 1);
        Place(30, -4);
        Assert.Equal("ENTER", Prompt);
        Key(KeyCode.E);
        EngineHost.Seconds(0.7f);
        Assert.Equal(new Vector3(30, 0, 0), P.transform.position);
        Assert.Equal(PlayerControl.State.Normal, P.aState);
        Assert.False(GM.VentilationPipeWhenOnMask.activeSelf);
    }

    [Fact]
    public void TheDoorLeadsThroughTheLoadingSceneToTheNamedPointOfTheOtherLevel()
    {
        Enter();
        // x 33 is the door, the same spot the first test lands on when arriving from the door.
        Place(33);
        Assert.Equal("ENTER", Prompt);
        Key(KeyCode.E);
        // The loading scene comes first, at once, facing right; alaska-door follows after 1.1 s.
        Assert.Equal("MiddleScene", SceneManager.GetActiveScene().name);
        Assert.Equal(GameManager.PlayerFaceTo.Right, GameManager.aPlayerFaceTo);
        EngineHost.Seconds(1.1f);
        Assert.Equal("alaska-door", SceneManager.GetActiveScene().name);
        // One more frame places the player at (8, 0) and records the arrival point's name.
        EngineHost.Frame();
        Assert.Equal(new Vector3(8, 0, 0), P.transform.position);
        Assert.Equal(PlayerControl.State.Normal, P.aState);
        Assert.Equal("arrive-from-cabin", GameManager.PreviousPlayerGoToPosition);
        // The 1P mode of the slot is kept: the door scene's second player leaves.
        Assert.Single(PlayerControl.PLAYERS);
        Assert.Equal(ViewManager.ViewCameraType.down, ViewManager.active.Type);
    }

    [Fact]
    public void EscapePausesTimeAndSoundsResumesAndLeavesForTheMainMenu()
    {
        Enter();
        var music = new GameObject("music").AddComponent<AudioSource>();
        // 10000 samples at 1000 Hz make a 10 s clip, so it is still running across the pause and
        // the resume.
        music.clip = AudioClip.Create("music", 10000, 1, 1000, false);
        music.Play();
        Key(KeyCode.Escape);
        Assert.True(GM.aUIHandle.EscapeMenu.gameObject.activeSelf);
        Assert.Equal(GameManager.State.EscapeMenu, GM.aState);
        Assert.False(GameTimer.The.Playing);
        Assert.False(music.isPlaying);
        // While paused, held D leaves the player at x 0.
        Key(KeyCode.D, 20);
        Assert.Equal(0, P.transform.position.x);

        Key(KeyCode.E);
        Assert.False(GM.aUIHandle.EscapeMenu.gameObject.activeSelf);
        Assert.Equal(GameManager.State.GameWorld, GM.aState);
        Assert.True(music.isPlaying);
        // Escape toggles: two presses open and close the menu, and a third opens it again.
        Key(KeyCode.Escape);
        Key(KeyCode.Escape);
        Assert.False(GM.aUIHandle.EscapeMenu.gameObject.activeSelf);
        Key(KeyCode.Escape);
        Assert.True(GM.aUIHandle.EscapeMenu.gameObject.activeSelf);

        Key(KeyCode.S);
        Key(KeyCode.S);
        Key(KeyCode.S);
        Assert.Equal("esc-main-menu", GM.aUIHandle.EscapeMenu.MenuShower.sprite.name);
        // Return fades to black, passes the loading scene by 0.6 s and reaches MainMenu by 1.7 s,
        // leaving no player registered.
        Key(KeyCode.Return);
        Assert.True(GM.BlackCanvas.activeSelf);
        EngineHost.Seconds(0.6f);
        Assert.Equal("MiddleScene", SceneManager.GetActiveScene().name);
        EngineHost.Seconds(1.1f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Empty(PlayerControl.PLAYERS);
    }

    [Fact]
    public void TheItemListIsBuiltFromTheHeldItemsAndTheItemDatabase()
    {
        Scenes.RegisterAll(false);
        GameFlow.startNewGameAtStandard(2);
        ItemSystem.ManPlayerHasItemz.AddRange(new[] { "key", "oil" });
        // Two frames after the start call, the boxes already match the held ids in order, built
        // under ItemContent with only the first selected.
        EngineHost.Frames(2);
        var ui = GameManager.The.aUIHandle;
        Assert.False(ui.Item.activeSelf);
        Assert.Equal(new[] { "key", "oil" }, ui.ItemBoxz.Select(b => b.ID));
        Assert.Equal(ui.ItemContent.transform, ui.ItemBoxz[1].transform.parent);
        Assert.True(ui.ItemBoxz[0].SelectIs);
        Assert.False(ui.ItemBoxz[1].SelectIs);
    }

    [Fact]
    public void TheHazardHurtsKnocksBackFlashesStopsTimeAndAtZeroHPTheGameEnds()
    {
        Enter();
        // Walking left from x -4.5 for 20 frames runs into the hazard.
        Place(-4.5f);
        EngineHost.HeldKeys.Add(KeyCode.A);
        EngineHost.Frames(20);
        EngineHost.HeldKeys.Clear();
        // HP goes from 10 to 4. The hit freezes Time.timeScale, starts the first shader flash and
        // sets HurtFlying.
        Assert.Equal(4, P.HP.V, 1);
        Assert.Equal(0, Time.timeScale);
        Assert.True(P.PlayerShaderControlz[0].Animating);
        Assert.True(P.HurtFlying);
        // By 0.3 s time runs again and the knock-back pushes right, away from the hazard.
        EngineHost.Seconds(0.3f);
        Assert.Equal(1, Time.timeScale);
        Assert.True(P.GetPlayerRigidbody2D.velocity.x > 0);
        EngineHost.Seconds(0.5f);
        Assert.True(P.transform.position.x > -4.5f);

        EngineHost.Seconds(0.3f);
        // A second hit from 4 HP must end at exactly 0.
        Place(-4.8f);
        Key(KeyCode.A, 20);
        Assert.Equal(0, P.HP.V);
        EngineHost.Seconds(0.3f);
        Assert.Equal(PlayerControl.State.Lying, P.aState);
        Assert.Equal(GameManager.State.intoDie, GM.aState);
        // GameDie and the die canvas come 3.1 s after the lying state.
        EngineHost.Seconds(3.1f);
        Assert.Equal(GameManager.State.GameDie, GM.aState);
        Assert.True(GM.DieCanvas.activeSelf);
        Assert.Equal(PlayerControl.State.died, P.aState);

        // The old manager is kept so the test can show that OK reloads the cabin with a new
        // GameManager and HP back at 10.
        var before = GM;
        GameObject.Find("btn-ok").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        EngineHost.Frame();
        Assert.Equal("alaska-cabin-01", SceneManager.GetActiveScene().name);
        Assert.NotSame(before, GM);
        Assert.Equal(10, P.HP.V);
    }

    [Fact]
    public void TheHudShowsHPHealCupsAndTheRollCoolDown()
    {
        Enter();
        var hud = P.characterUI;
        var heal = P.GetComponentInChildren<HealUI>();
        var roll = P.GetComponentInChildren<RollUI>();
        Assert.Equal("2", hud.HealCupText.text);
        Assert.Equal(1, hud.HPBar.fill.fillAmount);
        // The bar eases toward the new value: 0.7 after 0.3 s, then 0.4 (4 of 10) after 0.7 s.
        P.HP.V = 4;
        EngineHost.Seconds(0.3f);
        Assert.Equal(0.7f, hud.HPBar.fill.fillAmount, 1);
        EngineHost.Seconds(0.4f);
        Assert.Equal(0.4f, hud.HPBar.fill.fillAmount, 1);

        // Holding O fills the heal circle, half after 0.5 s. By about 1.05 s one cup is spent and
        // HP is between 9 and 9.3; after release the circle is empty.
        EngineHost.HeldKeys.Add(KeyCode.O);
        EngineHost.Seconds(0.5f);
        Assert.Equal(0.5f, heal.CircleImage.fillAmount, 1);
        EngineHost.Seconds(0.55f);
        EngineHost.HeldKeys.Clear();
        EngineHost.Frame();
        Assert.Equal("1", hud.HealCupText.text);
        Assert.InRange(P.HP.V, 9, 9.3f);
        Assert.Equal(0, heal.CircleImage.fillAmount);

        Assert.Equal(0, roll.CircleImage.fillAmount);
        // The roll fills its circle at once, drains to about 0.5 by 0.75 s and is empty by 1.55 s,
        // which fits a cool-down near 1.5 s.
        Key(KeyCode.L);
        Assert.True(roll.CircleImage.fillAmount > 0.95f);
        EngineHost.Seconds(0.75f);
        Assert.Equal(0.5f, roll.CircleImage.fillAmount, 1);
        EngineHost.Seconds(0.8f);
        Assert.Equal(0, roll.CircleImage.fillAmount);
    }

    [Fact]
    public void OnePlayerUsesTheSingleViewAndTwoPlayersTheSplitViewEachCameraFollowingItsPlayer()
    {
        Enter();
        var views = ViewManager.active;
        Assert.True(views.down.enabled);
        Assert.False(views.up.enabled);
        Assert.False(GM.PlayerWoman.activeSelf);
        Key(KeyCode.D, 50);
        EngineHost.Seconds(1);
        // In 1P the down camera settles on the player's x, within 0.1.
        Assert.Equal(P.transform.position.x, views.down.transform.position.x, 1);

        // A second Enter starts a fresh 2P game at the choose door.
        Enter(door: true, twoPlayers: true);
        views = ViewManager.active;
        Assert.Equal(ViewManager.ViewCameraType.split, views.Type);
        Assert.True(views.down.enabled && views.up.enabled);
        // The up camera takes the top half, shortened by views.miHerDu.
        Assert.Equal(new Rect(0, 0.5f, 1, 0.5f - views.miHerDu), views.up.rect);
        Assert.Equal(2, PlayerControl.PLAYERS.Count);
        var second = PlayerControl.PLAYERS[1];
        Assert.Equal(LayerMask.NameToLayer("player-2-only"), second.UI.layer);
        Assert.Equal(LayerMask.NameToLayer("player-1-only"), P.EBox.layer);
        // Arrow keys move only the second player, to x -1.5. The up camera follows it and the down
        // camera stays at 0.
        Key(KeyCode.LeftArrow, 50);
        EngineHost.Seconds(1);
        Assert.Equal(-1.5f, second.transform.position.x, 2);
        Assert.Equal(-1.5f, views.up.transform.position.x, 1);
        Assert.Equal(0, views.down.transform.position.x, 1);
    }

    [Fact]
    public void LockFloatKeepsItsValueWithinItsRange()
    {
        var hp = new LockFloat { min = 0, max = 10 };
        // Writes through V clamp: 12 becomes 10 and -3 becomes 0.
        hp.V = 12;
        Assert.Equal(10, hp.V);
        hp.V = -3;
        Assert.Equal(0, hp.V);
        // Percent_01 maps linearly onto the range: 0.25 of 0..10 is 2.5.
        hp.Percent_01 = 0.25f;
        Assert.Equal(2.5f, hp.V);
        Assert.Equal(0.25f, hp.Percent_01);
        // Setting max directly does not re-clamp, so V stays at 2.5. SetLock does re-clamp: (0, 2)
        // gives 2, and (5, 8) gives 5, where Percent_01 is (5 - 5) / (8 - 5) = 0.
        hp.max = 2;
        Assert.Equal(2.5f, hp.V);
        hp.SetLock(0, 2);
        Assert.Equal(2, hp.V);
        hp.SetLock(5, 8);
        Assert.Equal(5, hp.V);
        Assert.Equal(0, hp.Percent_01);
    }

    [Fact]
    public void TriggerTimeCoolsDownOnGameTime()
    {
        // ready fires on its first call and counting does not. repeating fires, then restarts its
        // own cool-down at once.
        var ready = new Trigger.Time { Cycle = 0.1f, FirstTrigger = true };
        var counting = new Trigger.Time { Cycle = 0.1f };
        var repeating = new Trigger.Time { Cycle = 0.1f, FirstTrigger = true, AutoRefresh = true };
        Assert.True(ready.Trigger());
        Assert.False(counting.Trigger());
        Assert.True(repeating.Trigger());
        Assert.False(repeating.Trigger());
        ready.RefreshTrigger();
        Assert.False(ready.Trigger());
        // Two frames give 0.4 of the 0.1 s cycle, so each frame adds 0.02 s.
        EngineHost.Frames(2);
        Assert.Equal(0.4f, ready.GetPercentLessTime(), 3);
        // At timeScale 0, ten frames add nothing, because the cool-down runs on scaled time.
        Time.timeScale = 0;
        EngineHost.Frames(10);
        Assert.False(ready.Trigger());
        Assert.Equal(0.4f, ready.GetPercentLessTime(), 3);
        Time.timeScale = 1;
        // Four more frames bring the total to 0.12 s, past 0.1. ready fires and, without
        // AutoRefresh, keeps firing at percent 1; counting has had the same 0.12 s.
        EngineHost.Frames(4);
        Assert.True(ready.Trigger());
        Assert.True(ready.Trigger());
        Assert.Equal(1, ready.GetPercentLessTime());
        Assert.True(counting.Trigger());
        Assert.True(repeating.Trigger());
        Assert.False(repeating.Trigger());
    }

    [Fact]
    public void CustumTimerCompletesOnceItsNeedIsAdded()
    {
        var timer = new CustumTimer { need = 1 };
        // update adds to the total: 0.6 + 0.4 reaches the need of 1, and reaching it exactly
        // counts as completed.
        timer.update(0.6f);
        Assert.False(timer.completed);
        timer.update(0.4f);
        Assert.True(timer.completed);
        // refresh clears the total. A timer whose need was never set is completed from the start.
        timer.refresh();
        Assert.False(timer.completed);
        Assert.True(new CustumTimer().completed);
    }

    [Fact]
    public void TheGameOverCountDownRunsOnGameTimeAndKeepsTheEscMenuShut()
    {
        Enter();
        // Zero HP alone starts the die sequence within two frames and takes control away.
        P.HP.V = 0;
        EngineHost.Frames(2);
        Assert.Equal(GameManager.State.intoDie, GM.aState);
        Assert.False(P.Controllable);
        Key(KeyCode.Escape);
        Assert.False(GM.aUIHandle.EscapeMenu.gameObject.activeSelf);
        // A hit-stop holds the game clock, and the count-down with it.
        GM.callWaitSecond();
        // After the hit-stop, 2.9 s pass without GameDie; 0.4 s more reach it.
        EngineHost.Seconds(2.9f);
        Assert.Equal(GameManager.State.intoDie, GM.aState);
        Assert.False(GM.DieCanvas.activeSelf);
        EngineHost.Seconds(0.4f);
        Assert.Equal(GameManager.State.GameDie, GM.aState);
        Key(KeyCode.Escape);
        Assert.False(GM.aUIHandle.EscapeMenu.gameObject.activeSelf);
    }

    [Fact]
    public void OneWayGroundDropsAPlayerOnlyOnAQuickSecondDownAndWhenWalkingOffItsEdge()
    {
        Enter();
        // Dropped just above the shelf at x 8, the player lands at y 2.
        Place(8, 2.05f);
        Assert.Equal(2, P.transform.position.y, 3);
        // Presses 0.4 s apart count singly and keep the player on the shelf; back-to-back presses
        // drop to y 0.
        Key(KeyCode.S);
        EngineHost.Seconds(0.4f);
        Key(KeyCode.S);
        EngineHost.Seconds(0.5f);
        Assert.Equal(2, P.transform.position.y, 3);
        Key(KeyCode.S);
        Key(KeyCode.S);
        EngineHost.Seconds(0.5f);
        Assert.Equal(0, P.transform.position.y, 3);

        // Climbing passes up through it; stepping off the ladder's top lands on it.
        Place(12);
        Key(KeyCode.E);
        // 70 frames of W from the ladder at x 12 pass up through the shelf and end in the normal
        // state at y 2.
        Key(KeyCode.W, 70);
        EngineHost.Seconds(0.5f);
        Assert.Equal(PlayerControl.State.Normal, P.aState);
        Assert.Equal(2, P.transform.position.y, 3);
        // Walking off the shelf's edge falls to y 0, where OnTheGround is null, as it is after the
        // drop in the movement test.
        Key(KeyCode.D, 30);
        EngineHost.Seconds(0.5f);
        Assert.Equal(0, P.transform.position.y, 3);
        Assert.Null(P.OnTheGround);
    }
}
