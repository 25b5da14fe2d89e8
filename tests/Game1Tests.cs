using System;
using System.Linq;
using bgw;
using DrareTor.PlugAndPlayJoystick;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class Game1Tests : EngineTest
{
    Player player;

    public Game1Tests()
    {
        DataCenter.GlobalDataBoolTable.Clear();
        DataCenter.GlobalDataFloatTable.Clear();
    }

    // Enters the episode and closes the replay sign that opens it.
    GameSystem Enter()
    {
        Scenes.RegisterAll(true);
        EngineHost.LoadScene("game1-into");
        // One frame lets the scene's objects start, and Player.active is read only after it.
        EngineHost.Frame();
        player = Player.active;
        // The replay sign keeps the player out of control until it is closed (see the last test),
        // so every entry closes it first.
        UnityEngine.Object.FindObjectOfType<TipGame1Sign>().onSpaceButtonDown();
        return GameSystem.active;
    }

    /// <summary>
    /// The path goes to GameObject.Find, so a path that matches nothing fails here with a null
    /// reference.
    /// </summary>
    static T Find<T>(string path) where T : Component { return GameObject.Find(path).GetComponent<T>(); }

    static void Hold(KeyCode key, int frames)
    {
        // The key is held for exactly the given number of frames, and the extra frame after the
        // release lets the game see it go up. At one unit per ten held frames, as the walking test
        // shows, Hold(KeyCode.D, 20) moves the player two units.
        EngineHost.HeldKeys.Add(key);
        EngineHost.Frames(frames);
        EngineHost.HeldKeys.Remove(key);
        EngineHost.Frame();
    }

    void WalkTo(float x)
    {
        // The time given is distance over speed plus 0.1 s of margin, measured from where the
        // player stands now: at a speed of 5, a walk from 3 to 5.5 runs for 0.6 s.
        player.moveTargetX = x;
        EngineHost.Seconds(Mathf.Abs(x - player.transform.position.x) / player.speed + 0.1f);
    }

    [Fact]
    public void StartingTheFirstEpisodeClearsTheTablesAndEntersIt()
    {
        // An episode number saved in the prefs before the start is in the float table afterwards,
        // while the bool table's seen-intro entry is gone.
        f.SaveFloat("ep", 2);
        Scenes.RegisterAll(true);
        EngineHost.LoadScene("menu");
        EngineHost.Frame();
        StartMenu.active.setNowLanguage("English");
        DataCenter.setOrAddValueForBoolTable("seen-intro", true);
        StartMenu.active.startGame(0);
        EngineHost.Seconds(2.5f);
        Assert.Equal("game1-into", SceneManager.GetActiveScene().name);
        Assert.False(DataCenter.GlobalDataBoolTable.ContainsKey("seen-intro"));
        Assert.Equal(2f, DataCenter.GlobalDataFloatTable["ep"]);
        Assert.Equal("English", LanguageSystem.NowLanguage);
        Assert.Equal(10, LanguageSystem.NowLanguageIndex);
    }

    [Fact]
    public void EnteringSetsUpTheControlsTheCameraAndTheFades()
    {
        var system = Enter();
        // The controller setter and the player hold the same input object, so anything routed
        // through the setter reaches the player.
        Assert.Same(system.controllerSetter.aPlayerControlInput, player.aPlayerControlInput);
        Assert.Equal(new Vector3(2, -2, -10), Camera.main.transform.position);
        Assert.False(system.leftChoose.gameObject.activeSelf || system.buttonRight.gameObject.activeSelf || system.a.activeSelf);
        // The joystick hint plays until the first input: one frame of D ends it, turns its
        // animator off and switches the left button's color setting on.
        Assert.True(system.joystickAnimator.GetCurrentAnimatorStateInfo(0).IsName("control-ui-shine-double"));
        Hold(KeyCode.D, 1);
        Assert.True(system.joystickAnimator.GetCurrentAnimatorStateInfo(0).IsName("none"));
        Assert.False(system.joystickAnimator.enabled);
        Assert.True(system.buttonLeft.enableSetColor);
        EngineHost.Seconds(0.5f);
        // Precision 1 compares the values after rounding to one decimal place, so after 0.5 s the
        // camera only has to be within about 0.05 of the player.
        Assert.Equal(player.transform.position.x, Camera.main.transform.position.x, 1);

        // The fades call back after the state's length, in real time, even with time stopped.
        Time.timeScale = 0;
        int over = 0;
        // With time stopped, the callback has not run at 0.9 s and has run once at 1.05 s, so the
        // fade lasts between those two times in unscaled time.
        system.fadeToBlack(() => over++);
        EngineHost.Seconds(0.9f);
        Assert.Equal(0, over);
        EngineHost.Seconds(0.15f);
        Assert.Equal(1, over);
        // Time runs again for the fade back; 1.05 s later the second callback has run and the
        // animator rests in clear.
        Time.timeScale = 1;
        system.fadeToClear(() => over++);
        EngineHost.Seconds(1.05f);
        Assert.Equal(2, over);
        Assert.True(system.animator.GetCurrentAnimatorStateInfo(0).IsName("clear"));
    }

    [Fact]
    public void ThePlayerWalksFacesAndSurveysOnlyWhileControllable()
    {
        Enter();
        // Twenty frames of D bring the player from 2 to x 4 facing right (positive x scale), and
        // ten frames on the left pad bring it back to 3 facing left: one unit per ten frames
        // either way.
        Hold(KeyCode.D, 20);
        Assert.Equal(4f, player.transform.position.x, 3);
        Assert.True(player.transform.localScale.x > 0);
        var left = Find<UIButtonToAxis>("move-left");
        // The pad is pressed and released through its pointer handlers and moves the player the
        // way a held key does.
        left.OnPointerDown(new PointerEventData(EventSystem.current));
        EngineHost.Frames(10);
        left.OnPointerUp(new PointerEventData(EventSystem.current));
        EngineHost.Frame();
        Assert.Equal(3f, player.transform.position.x, 3);
        Assert.True(player.transform.localScale.x < 0);

        // Out of control, the same 20 frames of D change neither the position nor the facing.
        player.controllable = false;
        Hold(KeyCode.D, 20);
        Assert.Equal(3f, player.transform.position.x, 3);
        Assert.True(player.transform.localScale.x < 0);

        // Told a target, it walks there even when not controllable, and calls back once.
        int arrived = 0;
        player.onMoveToTargeted = () => arrived++;
        WalkTo(5.5f);
        // The equality is exact, so the walk ends on the target itself, and the callback is
        // cleared after its single call.
        Assert.Equal(5.5f, player.transform.position.x);
        Assert.Equal(1, arrived);
        Assert.Null(player.onMoveToTargeted);

        var door = Find<SurveyObject_Door2>("room-1/door-to-room-2");
        // At the door at 5.5, E surveys nothing while control is off; once control is back, the
        // same key unlocks the door.
        Hold(KeyCode.E, 1);
        Assert.True(door.Locked);
        player.controllable = true;
        Hold(KeyCode.E, 1);
        Assert.False(door.Locked);
        // Left while it took no survey, the door is not surveyed from afar once it takes them again.
        door.GetComponent<SurveyObject>().CanSurvey = false;
        WalkTo(3);
        door.GetComponent<SurveyObject>().CanSurvey = true;
        player.survey();
        // Surveying from 3 does nothing, and the player stays under room-1's units.
        Assert.Same(GameObject.Find("room-1/units"), player.transform.parent.gameObject);
        WalkTo(5.5f);
        // The on-screen A button surveys like E, and the unlocked door takes the player under
        // room-2's units.
        Find<Button>("btn-a").onClick.Invoke();
        Assert.Same(GameObject.Find("room-2/units"), player.transform.parent.gameObject);
    }

    [Fact]
    public void DoorsNeedTheirItemAndCarryThePlayerLucyMusicAndLights()
    {
        Enter();
        var lucy = Lucy.active;
        WalkTo(5.5f);
        var locked = Find<SurveyObject_Door2>("room-2/door-to-room-3");
        // After the debug call, the door and its synced partner are locked and the player carries
        // only key.
        UnityEngine.Object.FindObjectOfType<DEBUG_Game1>().goToGhoul();
        Assert.True(locked.Locked);
        Assert.True(locked.SyncLocked.Locked);
        Assert.Equal(new[] { "key" }, player.hasItemz);

        // Through the first pair: the key is used up, both sides open, the music changes.
        player.survey();
        Assert.Empty(player.hasItemz);
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<AudioSource>(), s => s.isPlaying && s.clip != null && s.clip.name == "C1_door");
        Assert.False(Find<SurveyObject_Door2>("room-2/door-to-room-1").Locked);
        // The second survey goes through. A frame later the player stands at (36, -2) in room-2,
        // Lucy is under room-2's units at the same x, the camera has followed, and only room-2's
        // music plays.
        player.survey();
        EngineHost.Frame();
        var room2 = Find<SmallScene>("room-2");
        Assert.Same(room2, player.inSmallScene);
        Assert.Equal(new Vector2(36, -2), (Vector2)player.transform.position);
        Assert.Same(room2.unitz.transform, lucy.transform.parent);
        Assert.Equal(36f, lucy.transform.position.x);
        Assert.Equal(36f, Camera.main.transform.position.x);
        Assert.False(Find<SmallScene>("room-1").bgm.audioSource.isPlaying);
        Assert.True(room2.bgm.audioSource.isPlaying);

        // The ghoul's room shares room-2's music, which goes on.
        player.hasItemz.Add("iron-key");
        UnityEngine.Object.FindObjectOfType<DEBUG_Game1>().goToGhoul();
        EngineHost.Seconds(0.5f);
        // The music time is sampled before the next move; a larger value afterwards shows the
        // track went on instead of starting again.
        float musicAt = room2.bgm.audioSource.time;
        UnityEngine.Object.FindObjectOfType<DEBUG_Game1>().goToGhoul();
        EngineHost.Frame();
        Assert.Same(Find<SmallScene>("room-3"), player.inSmallScene);
        Assert.True(room2.bgm.audioSource.isPlaying);
        Assert.True(room2.bgm.audioSource.time > musicAt);
        Assert.False(Find<SmallScene>("room-3").bgm.audioSource.isPlaying);

        // A locked door that needs no item opens for anyone and takes nothing.
        var back = Find<SurveyObject_Door2>("room-3/door-to-room-2");
        back.Locked = true;
        back.NeedItem = false;
        player.hasItemz.Add("key");
        back.OnSurvey(player);
        // The partner door found earlier opens along with it.
        Assert.False(back.Locked || locked.Locked);
        Assert.Equal(new[] { "key" }, player.hasItemz);

        // A door with an unlock sound alone starts as the others do.
        var plain = new GameObject("plain-door").AddComponent<SurveyObject>().gameObject.AddComponent<SurveyObject_Door2>();
        // Target is copied from an existing door so the new one leads somewhere, and one frame
        // lets it start and set its box text.
        plain.Target = back.Target;
        plain.whenDelockedSoundName = FixedSoundList.SoundName.C1_door;
        EngineHost.Frame();
        Assert.Equal("ENTER", plain.GetComponent<SurveyObject>().ShowEBoxText);
    }

    [Fact]
    public void ObjectsAndLightsFollowTheRoomOfThePlayer()
    {
        Enter();
        var lamps = new[] { "room-1", "room-2", "room-3" }.Select(r => GameObject.Find(r + "/lamp").GetComponent<Light>()).ToArray();
        EngineHost.Frame();
        // After a frame only room-1's lamp is on, room-1's dust is shown, and room-2's clock has
        // both its renderer and its animator off.
        Assert.Equal(new[] { true, false, false }, lamps.Select(l => l.enabled));
        var dust = Find<SpriteRenderer>("room-1/dust");
        var clock = GameObject.Find("room-2/clock");
        Assert.True(dust.enabled);
        Assert.False(clock.GetComponent<SpriteRenderer>().enabled || clock.GetComponent<Animator>().enabled);

        // Within a room, a lamp farther than turnOnLightDistance on x is off; the player's own light never.
        WalkTo(5.5f);
        EngineHost.Seconds(0.25f);
        Assert.False(lamps[0].enabled);
        Assert.True(player.transform.Find("flashlight").GetComponent<Light>().enabled);

        // The first survey unlocks the door at 5.5 and the second takes the player into room-2.
        // 0.25 s later the lamps, the dust and the clock have all switched to match, and the
        // flashlight is still on.
        player.survey();
        player.survey();
        EngineHost.Seconds(0.25f);
        Assert.Equal(new[] { false, true, false }, lamps.Select(l => l.enabled));
        Assert.False(dust.enabled);
        Assert.True(clock.GetComponent<SpriteRenderer>().enabled && clock.GetComponent<Animator>().enabled);
        Assert.True(player.transform.Find("flashlight").GetComponent<Light>().enabled);
    }

    [Fact]
    public void ThePlayerAndLucyStayInsideTheirRoom()
    {
        Enter();
        UnityEngine.Object.DestroyImmediate(GameObject.Find("intro-trigger"));
        // 150 frames of A would carry the player 15 units, from 2 to -13, but the room stops it at
        // its left edge, -8.
        Hold(KeyCode.A, 150);
        Assert.Equal(-8f, player.transform.position.x, 3);
        Lucy.active.transform.position = new Vector3(-30, -2, 0);
        player.transform.position = new Vector3(20, 5, 0);
        // Placed outside, both are pulled back within one frame: the player to (8, 3), so x is
        // held to -8..8 and y to at most 3, and Lucy from -30 to -8.
        EngineHost.Frame();
        Assert.Equal(new Vector2(8, 3), (Vector2)player.transform.position);
        Assert.Equal(-8f, Lucy.active.transform.position.x);

        // A room without a collider does not hold its units.
        UnityEngine.Object.DestroyImmediate(GameObject.Find("room-1").GetComponent<BoxCollider2D>());
        player.transform.position = new Vector3(20, 0, 0);
        EngineHost.Frame();
        Assert.Equal(20f, player.transform.position.x);
    }

    [Fact]
    public void PauseStopsTimeAndSoundsAndBrightnessIsKeptPerEpisode()
    {
        var system = Enter();
        var pause = system.pauseMenu;
        var music = Find<SmallScene>("room-1").bgm.audioSource;
        // Holding A before the pause starts the walking sound; Escape then opens the pause menu,
        // and all keys are released before the paused frames.
        EngineHost.HeldKeys.Add(KeyCode.A);
        EngineHost.Frame();
        Assert.True(player.walkSound.isPlaying);
        EngineHost.HeldKeys.Add(KeyCode.Escape);
        EngineHost.Frame();
        EngineHost.HeldKeys.Clear();
        float x = player.transform.position.x, lucyX = Lucy.active.transform.position.x;
        // Twenty frames of A while paused move neither the player nor Lucy, and the walking sound
        // is stopped with its volume at 0.
        Hold(KeyCode.A, 20);
        Assert.True(pause.pauseMenuGameObject.activeSelf);
        Assert.False(GameTimer.The.Playing || player.controllable || music.isPlaying || player.walkSound.isPlaying);
        Assert.Equal(0f, player.walkSound.volume);
        Assert.Equal(x, player.transform.position.x);
        Assert.Equal(lucyX, Lucy.active.transform.position.x);

        pause.onPointerDownBrightnessButton();
        // The slider sets the global light straight away: 0.7 on the slider gives an intensity of
        // 0.7.
        pause.brightnessSlider.value = 0.7f;
        Assert.Equal(0.7f, LightManager.active.globalLight.intensity);
        pause.onPointerDownBack();
        pause.onPointerDownResumeButton();
        Assert.True(GameTimer.The.Playing && music.isPlaying);
        Assert.Equal(1f, player.walkSound.volume);
        // Control comes back one frame after resume, not at once.
        Assert.False(player.controllable);
        EngineHost.Frame();
        Assert.True(player.controllable);
        // The brightness is stored for each episode, under a key that ends in ep-1 here.
        Assert.Equal(0.7f, f.floatBook["system-brightness-light-ep-1"]);

        // Entering again restores it; a first entry of another episode starts at the slider's least.
        Enter();
        Assert.Equal(0.7f, LightManager.active.globalLight.intensity);
        Assert.Equal(0.7f, GameSystem.active.pauseMenu.brightnessSlider.value);
        Scenes.RegisterAll(true);
        EngineHost.LoadScene("game1-into");
        // ep is set before the first frame, so the scene starts as episode 2, which has no stored
        // brightness and gets 0.2.
        GameSystem.active.ep = 2;
        EngineHost.Frame();
        Assert.Equal(0.2f, LightManager.active.globalLight.intensity);
    }

    [Fact]
    public void ThePointerReachesNoButtonOrPadThatIsSwitchedOff()
    {
        var system = Enter();
        var pause = system.pauseMenu;
        Host("click btn-pause");
        Host("click btn-brightness");
        // While the brightness page is open, the resume click does nothing: the state stays
        // brightness and the menu stays open.
        Host("click btn-resume");
        Assert.Equal(PauseMenu.State.brightness, pause.state);
        Assert.True(pause.pauseMenuGameObject.activeSelf);
        Host("click btn-brightness-back");
        Host("click btn-resume");
        Assert.False(pause.pauseMenuGameObject.activeSelf);

        // The move pads that a story hides are not reached.
        EngineHost.Frame();
        float x = player.transform.position.x;
        // With the pads hidden, ten frames of touch leave x where it was; once they are shown
        // again, the same touch moves the player right.
        system.setMoveButtonVisible(false);
        Host("touch move-right 10");
        Assert.Equal(x, player.transform.position.x);
        system.setMoveButtonVisible(true);
        Host("touch move-right 10");
        Assert.True(player.transform.position.x > x);
    }

    [Fact]
    public void GameMenuThenYesReturnsToTheMenuBehindTheFade()
    {
        var pause = Enter().pauseMenu;
        // Escape opens the pause menu, and the game menu button asks for a yes before the game is
        // left.
        pause.doESC();
        pause.onPointerDownGameMenuButton();
        Assert.True(pause.gameMenuCheckerPanel.activeSelf);
        pause.onPointerDownBack();
        Assert.False(pause.gameMenuCheckerPanel.activeSelf);
        pause.onPointerDownGameMenuButton();
        // A second call does no harm: the pause menu is switched off and the return still goes
        // through.
        pause.quitGame();
        pause.quitGame();
        Assert.False(pause.enabled);
        // The return waits for the fade: the scene is still game1-into at 0.9 s and menu by 1.5 s,
        // with time running again at scale 1.
        EngineHost.Seconds(0.9f);
        Assert.Equal("game1-into", SceneManager.GetActiveScene().name);
        EngineHost.Seconds(0.6f);
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
        Assert.True(GameTimer.The == null || GameTimer.The.Playing);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheReplaySignShowsTheTableCountAndEndsOnSpace()
    {
        Scenes.RegisterAll(true);
        // The scene is loaded but not yet stepped, so the sign and its tip are found before they
        // start.
        EngineHost.LoadScene("game1-into");
        var sign = UnityEngine.Object.FindObjectOfType<TipGame1Sign>();
        var tip = sign.GetComponentInChildren<RandomTip>();
        EngineHost.Frame();
        // After one frame the tip shows one entry of its list with (TIP) in front; with no count,
        // the space button is shown and no mark is lit.
        Assert.Contains(tip.aText.text, tip.Tipz.Select(t => "(TIP)" + t));
        Assert.True(sign.spaceButton.activeSelf);
        Assert.All(sign.imagez, i => Assert.Equal(0f, i.color.a));

        DataCenter.setOrAddValueForFloatTable("ghoul-kill", 3.6f);
        // Turning the sign off and on makes it read the new count: 3.6 counts as 3, so marks 0 and
        // 1 show at once and mark 2 fades in.
        sign.gameObject.SetActive(false);
        sign.gameObject.SetActive(true);
        Assert.Equal(new[] { 1f, 1f, 0f, 0f, 0f }, sign.imagez.Select(i => i.color.a));
        // The player is held while the sign is up.
        Assert.False(Player.active.controllable);
        EngineHost.Seconds(2);
        // Space and then E, pressed 2 s in while the mark is still fading, leave the sign up.
        sign.onSpaceButtonDown();
        Hold(KeyCode.E, 1);
        Assert.True(sign.gameObject.activeSelf);
        // By 5.1 s mark 2 is lit and space is offered again; E then closes the sign, gives control
        // back and calls onEnd once.
        EngineHost.Seconds(3.1f);
        Assert.Equal(1f, sign.imagez[2].color.a);
        Assert.True(sign.spaceButton.activeSelf);
        int ended = 0;
        sign.onEnd = () => ended++;
        Hold(KeyCode.E, 1);
        Assert.False(sign.gameObject.activeSelf);
        Assert.True(Player.active.controllable);
        Assert.Equal(1, ended);

        // A count equal to the number of marks fades the last one in.
        DataCenter.setOrAddValueForFloatTable("ghoul-kill", 5);
        // With the count at 5, the space button is still hidden 2 s in, and all five marks are lit
        // by the end.
        sign.gameObject.SetActive(true);
        EngineHost.Seconds(2);
        Assert.False(sign.spaceButton.activeSelf);
        EngineHost.Seconds(3.1f);
        Assert.Equal(new[] { 1f, 1f, 1f, 1f, 1f }, sign.imagez.Select(i => i.color.a));
    }
}
