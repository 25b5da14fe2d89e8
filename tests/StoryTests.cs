/*
 * Plays the first episode scene and the PC levels through EngineHost and checks the story system.
 * The cases covered are the triggers, surveys and touches that start stories, the radio story's
 * commands, the letter's tagged text, the ending, and the script language's blocks, jumps and
 * values. Enter loads the episode and sets the player and avg fields that the helpers Next, Line,
 * Run and ToRoom2 rely on, so it must come first in those tests. Time moves only by EngineHost:
 * keys are held for a number of frames with Hold, and waits use Seconds or the frame-bounded
 * Until. The constructor sets GameFlow.state back to title before each test.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StoryTests : EngineTest
{
    /// <summary>
    /// Set only by Enter; the PC-level tests use PlayerControl.PLAYERS instead.
    /// </summary>
    Player player;
    AVGSystem avg;

    public StoryTests()
    {
        GameFlow.state = GameFlow.State.title;
    }

    // Enters the episode in the language and closes the replay sign that opens it.
    void Enter(string language = "ChineseTraditional")
    {
        f.stringBook["LanguageSystem.NowLanguage"] = language;
        // The stored index is the SystemLanguage value of the same name, so the name and the index
        // agree when the scene reads them.
        f.intBook["LanguageSystem.NowLanguageIndex"] = (int)Enum.Parse(typeof(SystemLanguage), language);
        Scenes.RegisterAll(true);
        EngineHost.LoadScene("game1-into");
        EngineHost.Frame();
        player = Player.active;
        // The episode opens with a sign; its space action closes it before the story box is taken.
        UnityEngine.Object.FindObjectOfType<TipGame1Sign>().onSpaceButtonDown();
        avg = ManyAvgManager.active.GetBigAvg;
    }

    static void Hold(KeyCode key, int frames)
    {
        EngineHost.HeldKeys.Add(key);
        EngineHost.Frames(frames);
        EngineHost.HeldKeys.Remove(key);
        // The extra frame lets the release be seen, so a one-frame hold counts as a single press.
        EngineHost.Frame();
    }

    // Once the line is shown and the pause after it is over, E goes on.
    void Next()
    {
        // Waits at most 500 frames for the line and its pause to finish, because an earlier E
        // would only finish the typing, as the radio test shows.
        for (int i = 0; i < 500 && !avg.FullOK; i++) EngineHost.Frame();
        Hold(KeyCode.E, 1);
    }

    string Line { get { return avg.aDALLETROEffectTextScript1.Script; } }
    static float Value(string key) { return DataCenter.GlobalDataFloatTable[key]; }
    /// <summary>
    /// Transform.Find also finds inactive children, which GameObject.Find does not, so pages that
    /// start hidden are reached through the Canvas.
    /// </summary>
    static GameObject Page(string path) { return GameObject.Find("Canvas").transform.Find(path).gameObject; }

    static void Until(Func<bool> done)
    {
        // Bounded at 500 frames, then asserts, so a wait that never ends fails here.
        for (int i = 0; i < 500 && !done(); i++) EngineHost.Frame();
        Assert.True(done());
    }

    void Run(string script)
    {
        avg.StartStoryWithPlayers(new TextAsset(script));
    }

    void ToRoom2()
    {
        // Walks to x 5.5 in 0.8 s and surveys twice there to reach the second room.
        player.moveTargetX = 5.5f;
        EngineHost.Seconds(0.8f);
        player.survey();
        player.survey();
        EngineHost.Frame();
    }

    [Fact]
    public void WalkingIntoTheTalkTriggerWalksToTheTalkPositionFacesTheWindowAndTheEndRemovesTheCobweb()
    {
        Enter();
        // Holding A for 72 frames walks into the intro trigger; the story then places the player
        // at x -4 facing left (negative scale) and takes control away.
        Hold(KeyCode.A, 72);
        EngineHost.Seconds(0.3f);
        Assert.Equal("intro", avg.Story.name);
        Assert.Equal(-4f, player.transform.position.x, 3);
        Assert.True(player.transform.localScale.x < 0);
        Assert.False(player.controllable);
        Assert.Null(GameObject.Find("intro-trigger"));
        Assert.False(DataCenter.GlobalDataBoolTable["intro-trigger"]);
        Assert.True(avg.talkBox.activeSelf);
        Assert.Equal("hero", avg.LeftFace.sprite.name);
        Next();
        Assert.Equal("Woof!", Line);
        Assert.Equal("lucy", avg.RightFace.sprite.name);
        Assert.Equal("no-face", avg.LeftFace.sprite.name);
        Assert.NotNull(GameObject.Find("cobweb"));
        // The last line ends the story: the box closes, control returns and the cobweb is removed.
        Next();
        Assert.False(avg.gameObject.activeSelf);
        Assert.True(player.controllable);
        Assert.Null(GameObject.Find("cobweb"));
        // Five frames of D move the player from -4 to -3.5.
        Hold(KeyCode.D, 5);
        Assert.Equal(-3.5f, player.transform.position.x, 3);

        // Skipped, a story ends once: its lines chain to the end, reach the end command, or fade.
        int ends = 0;
        avg.OnEnd = () => ends++;
        // Each script allows skipping, and J skips it; whichever of the three ways a story
        // finishes, OnEnd must be called exactly once, making three in all.
        foreach (var story in new[] { "［允許跳過\nHello.\n［數值［r［加［1", "［允許跳過\nHello.\n［結束此腳本\nNo.", "［允許跳過\nHello.\n［變黑\n［數值［r［加［1" })
        {
            Run(story);
            Hold(KeyCode.J, 1);
            EngineHost.Seconds(1.2f);
        }
        Assert.Equal(3, ends);
        // A scene without a pause menu ends its story too.
        GameSystem.active.pauseMenu = null;
        // With pauseMenu null, ending the line still calls OnEnd, hides the box and returns
        // control.
        Run("Hello.");
        Next();
        Assert.Equal(4, ends);
        Assert.False(avg.gameObject.activeSelf);
        Assert.True(player.controllable);

        // Its story told, the trigger stays gone when the scene is loaded again.
        EngineHost.LoadScene("game1-into");
        EngineHost.Frame();
        Assert.Null(GameObject.Find("intro-trigger"));
    }

    [Fact]
    public void TheOnceTalkIsSurveyedOnceAlsoAfterReenteringWhileTheRadioTalksAgain()
    {
        Enter();
        // Fourteen frames of D reach the photo, and surveying it places the player at x 4.
        Hold(KeyCode.D, 14);
        Hold(KeyCode.E, 1);
        EngineHost.Seconds(0.3f);
        Assert.Equal("photo", avg.Story.name);
        Assert.Equal(4f, player.transform.position.x, 3);
        // The once talk records its name as true and removes its object, so a reload leaves the
        // photo out, while the radio, never talked to, stays and has no flag.
        Assert.True(DataCenter.GlobalDataBoolTable["photo"]);
        Assert.Null(GameObject.Find("photo"));
        Next();
        Assert.True(player.controllable);

        EngineHost.LoadScene("game1-into");
        EngineHost.Frame();
        Assert.Null(GameObject.Find("photo"));
        Assert.NotNull(GameObject.Find("radio"));
        Assert.False(DataCenter.GlobalDataBoolTable.ContainsKey("radio"));
    }

    [Fact]
    public void TouchingTheGhoulStartsItsStoryWhichRemovesIt()
    {
        Enter();
        ToRoom2();
        Hold(KeyCode.D, 30);
        Assert.Equal("ghoul", avg.Story.name);
        Assert.Equal(38f, player.transform.position.x, 1);
        Next();
        Assert.Null(GameObject.Find("ghoul"));
        Assert.True(player.controllable);
    }

    [Fact]
    public void TheRadioStoryRunsItsCommandsInTurnAndChangesScene()
    {
        Enter("English");
        ToRoom2();
        // The ghoul is removed so that walking to 41.5 reaches the radio without starting the
        // ghoul's story.
        UnityEngine.Object.Destroy(GameObject.Find("ghoul"));
        player.moveTargetX = 41.5f;
        EngineHost.Seconds(1.2f);
        Hold(KeyCode.E, 1);
        EngineHost.Seconds(0.2f);
        Assert.Equal("radio", avg.Story.name);
        Assert.Equal("An old radio. Let me turn it on.", Line);
        // The first E shows the whole line; the next, once it is shown, goes on.
        Assert.False(avg.aDALLETROEffectTextScript1.aEffectTextShower.Over);
        Hold(KeyCode.E, 1);
        Assert.True(avg.aDALLETROEffectTextScript1.aEffectTextShower.Over);
        Assert.Equal(3, avg.Index);
        Next();
        Assert.Equal("...this is the ranger station. Stay inside.", Line);
        Assert.Equal("lucy", avg.RightFace.sprite.name);
        // The background music switches to the radio clip, and a second AudioSource plays the same
        // clip.
        var music = BGM_Manager.active.GetComponent<AudioSource>();
        Assert.Equal("radio", music.clip.name);
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<AudioSource>(), s => s.clip != null && s.clip.name == "radio" && s != music);
        Next();
        Assert.True(DataCenter.GlobalDataBoolTable["radio-on"]);
        Assert.Equal(4f, Value("courage"));
        Assert.Equal("Courage 4, and the door is still shut.", Line);

        Next();
        Assert.True(avg.chooseParent.activeSelf);
        Assert.Equal("Keep listening?", Line);
        Assert.Equal(new[] { "Listen", "Turn it off" }, avg.showChoosez.Select(c => c.text.text));
        // D moves the choice to 2 in the choose value, and touching choice-1 sets it back to 1 and
        // lights its button.
        Hold(KeyCode.D, 1);
        Assert.Equal(2f, Value(AVGSystem.systemChooseText));
        Host("touch choice-1 5");
        Assert.Equal(1f, Value(AVGSystem.systemChooseText));
        Assert.Equal("choice-on", avg.showChoosez[0].image.sprite.name);
        Next();
        Assert.False(avg.chooseParent.activeSelf);
        EngineHost.Frame();
        // After the choice the talk box hides and the letter shows for about 5 s; then the clock
        // rings and the fade begins.
        Assert.NotNull(GameObject.Find("letter"));
        Assert.False(avg.talkBox.activeSelf);
        EngineHost.Seconds(5f);
        Assert.Null(GameObject.Find("letter"));
        Assert.True(GameObject.Find("clock").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("ring"));
        var fade = GameSystem.active.animator;
        Until(() => fade.GetCurrentAnimatorStateInfo(0).IsName("black"));
        EngineHost.Seconds(0.5f);
        // Half a second into black the radio volume is partway down, between 0.3 and 0.7. The
        // house clip then starts at 0 and is at 1 by the time the fade clears.
        Assert.InRange(music.volume, 0.3f, 0.7f);
        Assert.Equal("radio", music.clip.name);
        Until(() => music.clip.name == "house");
        Assert.Equal(0f, music.volume, 2);
        Until(() => fade.GetCurrentAnimatorStateInfo(0).IsName("to-clear"));
        Assert.Equal(1f, music.volume);
        // A new Player means the scene has reloaded; chapter 2 is saved both in the current slot
        // and as ep, and the radio-on flag survives.
        Until(() => Player.active != player);
        Assert.Equal(2, new SaveSystem { SaveBlockIndex = GameManager.NowSaveBlockIndex }.LoadChapter());
        Assert.Equal(2f, f.LoadFloat("ep"));
        Assert.True(new SaveSystem { SaveBlockIndex = GameManager.NowSaveBlockIndex }.IsExist());
        Assert.True(player.controllable);
        Assert.True(DataCenter.GlobalDataBoolTable["radio-on"]);
        Assert.Equal("game1-into", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheLetterTypesItsTagsColourSizeSpeedWaitImageSecretAndSound()
    {
        Enter("English");
        DataCenter.GlobalDataBoolTable["radio-on"] = true;
        // The letter starts hidden, so Page reaches it, and one frame after activation its text
        // has been parsed into boxes.
        var letter = Page("letter");
        letter.SetActive(true);
        EngineHost.Frame();
        var shower = letter.GetComponent<EffectTextShower>();
        var boxes = shower.EffectWordz;
        Assert.Equal("Dear son,\nDo not open the iron door.Listen Radio on.", string.Concat(boxes.Select(b => b.Word)));
        Assert.Equal(FontStyle.Bold, boxes[0].aFontStyle);
        Assert.Equal(FontStyle.Normal, boxes[9].aFontStyle);
        var words = boxes.Where(b => b.Word.Length > 0).ToList();
        // Each tag sets fields on the boxes it covers: red on a D other than the first, size 40 on
        // an r, speed scale 0.5 on L, and exactly one box each with a wait, a sound flow script
        // and the key image.
        Assert.Equal(Color.red, words.First(b => b.Word == "D" && b != boxes[0]).aColor);
        Assert.Equal(Color.white, words.First(b => b.Word == "t" && b.aColor == Color.white).aColor);
        Assert.Equal(40, words.First(b => b.Word == "r" && b.Size != 25).Size);
        Assert.Equal(0.5f, words.First(b => b.Word == "L").SetSpeedScale);
        Assert.Equal(1f, boxes.Single(b => b.Wait > 0).Wait);
        Assert.Equal("play-sound,sounds/C1_door", boxes.Single(b => b.FlowScript.Length > 0).FlowScript);
        Assert.Equal("key", boxes.Single(b => b.aImage != null).aImage.name);

        // Typed a box at a time; the wait holds; the sound plays and the image shows when reached.
        EngineHost.Seconds(0.5f);
        // At the default speed, half a second types between 5 and 20 boxes.
        int typed = (int)shower.Index;
        Assert.InRange(typed, 5, 20);
        // Index counts typed boxes, so after the wait box it is one past that box's index; 0.9 s
        // later it has not moved, as the wait lasts 1 s.
        int waitAt = boxes.FindIndex(b => b.Wait > 0) + 1;
        Until(() => (int)shower.Index == waitAt);
        EngineHost.Seconds(0.9f);
        Assert.Equal(waitAt, (int)shower.Index);
        Until(() => shower.Over);
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<AudioSource>(), s => s.clip != null && s.clip.name == "C1_door");
        Assert.Contains(letter.GetComponentsInChildren<Image>(), i => i.sprite != null && i.sprite.name == "key");
        // Every box without an image gets its own Text, so the two counts match.
        Assert.Equal(boxes.Count(b => b.aImage == null), letter.GetComponentsInChildren<Text>().Length);

        // Without the flag, the other secret passage shows instead.
        DataCenter.GlobalDataBoolTable["radio-on"] = false;
        // Start parses the text again, now with the flag false.
        letter.GetComponent<BGWEffectTextScript1>().Start();
        Assert.EndsWith("Listen Radio off.", string.Concat(boxes.Select(b => b.Word)));

        // In a story line, a break goes on to the next line when the typing reaches it.
        Run("Hi［break］\nThere.");
        Assert.Equal("Hi［break］", Line);
        Until(() => Line == "There.");
    }

    [Fact]
    public void TheEndingTypesItsTitleScrollsItsCreditsAndOpensItsPanelOnce()
    {
        Enter("English");
        Run(Resources.Load<TextAsset>("story/exit").text);
        Next();
        Assert.False(player.enabled);
        EngineHost.Frame();
        var title = Page("GameSystem/ending/the-end").GetComponent<Text>();
        EngineHost.Seconds(0.3f);
        // The title types a word at a time: THE at 0.3 s and THE END by 0.8 s.
        Assert.Equal("THE", title.text);
        EngineHost.Seconds(0.5f);
        Assert.Equal("THE END", title.text);
        Assert.True(title.GetComponentInParent<OneByOneTextShower>().Over);

        Assert.True(ManyAvgManager.active.GetAVG(0).gameObject.activeSelf);
        Assert.False(DataCenter.GlobalDataBoolTable["ending"]);

        var content = Page("GameSystem/ending/credits/content").transform;
        // Scrolling works even with timeScale 0. Each held frame moves the content 2 units, so 50
        // frames of S reach 100 and 25 frames of W come back to 50.
        Time.timeScale = 0;
        Hold(KeyCode.S, 50);
        Assert.Equal(100f, content.localPosition.y, 1);
        Hold(KeyCode.W, 25);
        Assert.Equal(50f, content.localPosition.y, 1);
        Time.timeScale = 1;
        var credits = content.parent.gameObject;
        // Turning the credits off and on resets the content to 0.
        credits.SetActive(false);
        credits.SetActive(true);
        Assert.Equal(0f, content.localPosition.y);
    }

    [Fact]
    public void TheTextSpeedFollowsTheSettingOfTheLanguage()
    {
        foreach (var language in new[] { "English", "ChineseTraditional" })
        {
            Enter(language);
            Run("Hello there.");
            EngineHost.Frame();
            // Time per character is 0.025 s for English and 0.05 s for ChineseTraditional.
            Assert.Equal(language == "English" ? 0.025f : 0.05f, avg.aDALLETROEffectTextScript1.aEffectTextShower.ShowWordTimer.need, 4);
        }
    }

    [Fact]
    public void TheEndingFlowPlaysWaitsCallsAndEndsAndItsButtonsChangeScene()
    {
        Enter("English");
        Page("GameSystem/ending").SetActive(true);
        // Activating the ending starts its flow: the door sound plays within 3 frames and the fade
        // reaches black between 0.9 and 1.1 s, after which the flow object is gone.
        EngineHost.Frames(3);
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<AudioSource>(), s => s.clip != null && s.clip.name == "C1_door");
        var fade = GameSystem.active.animator;
        EngineHost.Seconds(0.9f);
        Assert.False(fade.GetCurrentAnimatorStateInfo(0).IsName("black"));
        EngineHost.Seconds(0.2f);
        Assert.True(fade.GetCurrentAnimatorStateInfo(0).IsName("black"));
        Assert.Null(GameObject.Find("ending-flow"));
        Assert.NotNull(GameObject.Find("ending"));

        // btn-again reloads the episode without the ending or a flow, and btn-menu goes to the
        // menu scene.
        GameObject.Find("btn-again").GetComponent<Button>().onClick.Invoke();
        EngineHost.Frames(2);
        Assert.Equal("game1-into", SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.Find("ending"));
        Assert.Null(GameObject.Find("flow"));

        Page("GameSystem/ending").SetActive(true);
        GameObject.Find("btn-menu").GetComponent<Button>().onClick.Invoke();
        EngineHost.Frame();
        Assert.Equal("menu", SceneManager.GetActiveScene().name);

        // A script ending with a newline, its wait fractional where the decimal mark is a comma,
        // ends on time.
        WhereTheDecimalMarkIsAComma(() =>
        {
            flow.StartFlow("wait,0.5\n");
            EngineHost.Seconds(0.7f);
        });
        Assert.Null(GameObject.Find("flow"));
    }

    static void WhereTheDecimalMarkIsAComma(Action action)
    {
        var culture = CultureInfo.CurrentCulture;
        // de-DE writes decimals with a comma; finally restores the old culture even if the action
        // throws.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try { action(); }
        finally { CultureInfo.CurrentCulture = culture; }
    }

    // ---- the rules the story rests on ----

    [Fact]
    public void ABlockRunsWhenItsTestHoldsOrWhenNegatedAndItDoesNot()
    {
        Enter();
        // Only the blocks adding 1, 100, 10000 and 100000 run, so r ends at 110101. r is 101 when
        // compared with 102, and the negated r >= r test fails.
        Run(string.Join("\n",
            "［開啟［on", "［關閉［off",
            "［如果［開關［on", "［數值［r［加［1", "［如果結束",
            "［如果［開關［off", "［數值［r［加［10", "［如果結束",
            "［如果［開關［never［關閉：", "［數值［r［加［100", "［如果結束",
            "［如果［開關［on［不成立：", "［數值［r［加［1000", "［如果結束",
            "［如果［數值［r［小於［102", "［數值［r［加［10000", "［如果結束",
            "［如果［數值［r［大於等於［r［不成立：", "［數值［r［加［1", "［如果結束",
            "［如果［遊戲物件［radio", "［數值［r［加［100000", "［如果結束",
            "［如果［ghost", "［數值［r［加［1000000", "［如果結束",
            "［如果［clock［關閉：", "［數值［r［加［10000000", "［如果結束"));
        Assert.Equal(110101f, Value("r"));
        Assert.False(avg.gameObject.activeSelf);
    }

    [Fact]
    public void AFalseBlockIsSkippedWholeWithItsNestedBlocksAndAnUnclosedOneEndsTheStory()
    {
        Enter();
        // The first false block skips its nested block along with that block's end marker, so the
        // next end closes the outer one and only 100 is added. The last false block has no end, so
        // the story ends there and returns control.
        Run(string.Join("\n",
            "［如果［開關［off",
            "［如果［開關［off［關閉：", "［數值［r［加［1", "［如果結束",
            "［數值［r［加［10",
            "［如果結束",
            "［數值［r［加［100",
            "［如果［開關［off", "［數值［r［加［1000", "［如果［開關［off［關閉：", "［如果結束", "［數值［r［加［10000"));
        Assert.Equal(100f, Value("r"));
        Assert.False(avg.gameObject.activeSelf);
        Assert.True(player.controllable);
    }

    [Fact]
    public void AJumpGoesToItsLabelOrGoesOnWhenTheLabelIsMissing()
    {
        Enter();
        var output = new System.IO.StringWriter();
        var saved = Console.Out;
        Console.SetOut(output);
        try
        {
            // The jump skips the 1, and the missing label prints a message while the story goes
            // on, so r is 10 + 100 = 110.
            Run(string.Join("\n", "［跳轉到［here", "［數值［r［加［1", "［標記［here", "［數值［r［加［10", "［跳轉到［nowhere", "［數值［r［加［100"));
        }
        finally { Console.SetOut(saved); }
        Assert.Equal(110f, Value("r"));
        Assert.Contains("找不到標記[nowhere]", output.ToString());
    }

    [Fact]
    public void ValuesTakeNumbersOrKeysAndMissingKeysStartAtZero()
    {
        Enter();
        // b is set to a (3), multiplied by a to 9, halved to 4.5, then minus -0.5 gives 5.
        Run(string.Join("\n", "［數值［a［加［3", "［數值［b［設定［a", "［數值［b［乘［a", "［數值［b［除［2", "［數值［b［減［-0.5", "［數值［a［次方［2"));
        Assert.Equal(3f, Value("a"));
        Assert.Equal(5f, Value("b"));
        // Where the decimal mark is a comma, the story's numbers are still read with a dot.
        WhereTheDecimalMarkIsAComma(() => Run("［數值［h［加［0.5\n［設定背景音量與背景最大音量［0.5"));
        Assert.Equal(0.5f, Value("h"));
        Assert.Equal(0.5f, BGM_Manager.active.GetComponent<AudioSource>().volume);
        // A key that is not there cannot be an operand: the story stops at that line.
        Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => Run(string.Join("\n", "［數值［c［加［missing", "［數值［d［加［1")));
        // The stop leaves c at 0 and d never set.
        Assert.Equal(0f, Value("c"));
        Assert.False(DataCenter.GlobalDataFloatTable.ContainsKey("d"));
    }

    [Fact]
    public void TheSoundsOfAnObjectFadeToSilenceWhileTheStoryWaits()
    {
        Enter();
        var music = GameObject.Find("room-1").GetComponent<SmallScene>().bgm.audioSource;
        // The sounds of room-1 fade over about a second while the story waits: at 0.9 s r is
        // unset, and by 1.1 s the volume is 0 and r is 1.
        Run("［關掉聲音［room-1［並等待\n［數值［r［加［1");
        EngineHost.Seconds(0.9f);
        Assert.False(DataCenter.GlobalDataFloatTable.ContainsKey("r"));
        EngineHost.Seconds(0.2f);
        Assert.Equal(0f, music.volume);
        Assert.Equal(1f, Value("r"));
    }

    [Fact]
    public void TheLanguageFileGivesTheLineOfTheCurrentLanguage()
    {
        Enter("English");
        var story = "［根據語系讀取語言檔［episode1\n-radio_voice";
        // The line is looked up by key in the episode1 file of NowLanguage, so changing the
        // language changes the line.
        Run(story);
        Assert.Equal("...this is the ranger station. Stay inside.", Line);
        LanguageSystem.NowLanguage = "ChineseTraditional";
        Run(story);
        Assert.Equal("……這裡是護林站，請留在屋內。", Line);
    }

    // ---- the PC levels ----

    static void Put(PlayerControl p, float x)
    {
        p.transform.position = new Vector3(x, 0, 0);
        // Two frames let the door triggers see the new position.
        EngineHost.Frames(2);
    }

    /// <summary>
    /// The chooser starts hidden, so it is reached by Transform.Find.
    /// </summary>
    static GameObject Chooser { get { return GameObject.Find("NewGameCanvas").transform.Find("new-game").gameObject; } }

    [Fact]
    public void EitherPlayerAtThe1PDoorOrBothTogetherAtThe2PDoorOpenTheNewGameChooser()
    {
        Scenes.RegisterAll(false);
        LanguageSystem.NowLanguage = "English";
        GameFlow.startNewGameAtChooseDoor();
        EngineHost.Seconds(2f);
        // Player 1 alone at the 1P door (x -4) opens a one-player chooser, removes the door and
        // freezes all players.
        Put(PlayerControl.PLAYERS[1], -4);
        Assert.Equal(GameFlow.State.chooseToNewGame, GameFlow.state);
        Assert.True(Chooser.activeSelf);
        var slots = Chooser.GetComponentInChildren<MainMenu_Continue>();
        Assert.Equal(MainMenu_Continue.Type.StartNewGame, slots.aType);
        Assert.Equal(GameManager.Mode.onePlayer, slots.mode);
        Assert.False(GameObject.Find("door-1p"));
        Assert.All(PlayerControl.PLAYERS, p => Assert.False(p.Controllable));

        GameFlow.startNewGameAtChooseDoor();
        EngineHost.Seconds(2f);
        // At the 2P door (x 11.5) one player is not enough; the chooser opens only when the second
        // arrives.
        Put(PlayerControl.PLAYERS[0], 11.5f);
        Assert.False(Chooser.activeSelf);
        Put(PlayerControl.PLAYERS[1], 11.5f);
        Assert.True(Chooser.activeSelf);
        Assert.Equal(GameManager.Mode.twoPlayer, Chooser.GetComponentInChildren<MainMenu_Continue>().mode);
        Assert.False(GameObject.Find("door-2p"));
    }

    [Fact]
    public void TheCabinNoteGivesAndTakesItemsSetsTheChapterAndSaves()
    {
        Scenes.RegisterAll(false);
        LanguageSystem.NowLanguage = "English";
        // Starts in slot 3. At x 6 the note leaves the player one item, a battery, with one image
        // in the keys UI, saves chapter 2 and shows the save UI.
        GameFlow.startNewGameAtStandard(3);
        EngineHost.Seconds(2.5f);
        var player = PlayerControl.PLAYERS[0];
        Put(player, 6);
        Assert.Equal(new[] { "battery" }, player.HasItems);
        Assert.Single(player.characterUI.Keys.GetComponentsInChildren<Image>());
        Assert.Equal(2, new SaveSystem { SaveBlockIndex = 3 }.LoadChapter());
        Assert.True(GameManager.The.SaveUI.activeSelf);
        Assert.True(player.Controllable);
    }

    [Fact]
    public void ANewGameFromTheMenuGoesThroughTheChooseDoorIntoTheChosenSlotWhichContinueThenLoads()
    {
        Scenes.RegisterAll(false);
        LanguageSystem.NowLanguage = "English";
        EngineHost.LoadScene("MainMenu");
        EngineHost.Frames(2);
        // Two presses of Return start a new game, which loads the choose door.
        Hold(KeyCode.Return, 1);
        Hold(KeyCode.Return, 1);
        EngineHost.Seconds(1.1f);
        Assert.Equal("alaska-door", SceneManager.GetActiveScene().name);
        EngineHost.Seconds(2f);
        Put(PlayerControl.PLAYERS[0], -4);
        // At the 1P door, RightArrow then Return picks slot 1; the cabin loads with one player,
        // and 1.1 s later slot 1 holds chapter 1.
        Hold(KeyCode.RightArrow, 1);
        Hold(KeyCode.Return, 1);
        EngineHost.Seconds(1.1f);
        Assert.Equal("alaska-cabin-01", SceneManager.GetActiveScene().name);
        Assert.Equal(1, GameManager.NowSaveBlockIndex);
        Assert.Single(PlayerControl.PLAYERS);
        EngineHost.Seconds(1.1f);
        var slot = new SaveSystem { SaveBlockIndex = 1 };
        Assert.True(slot.IsExist());
        Assert.Equal(1, slot.LoadChapter());

        EngineHost.LoadScene("MainMenu");
        EngineHost.Frames(2);
        // Return, DownArrow, Return open the continue list; slot 1 shows Chapter 1 and its
        // screenshot, and choosing it loads the cabin in one-player mode.
        Hold(KeyCode.Return, 1);
        Hold(KeyCode.DownArrow, 1);
        Hold(KeyCode.Return, 1);
        var block = UnityEngine.Object.FindObjectOfType<MainMenu_Continue>().SaveBlockz[1];
        Assert.Equal("Chapter 1", block.ChapterText.text);
        Assert.True(block.ScreenImage.enabled);
        Hold(KeyCode.RightArrow, 1);
        Hold(KeyCode.Return, 1);
        EngineHost.Seconds(1.1f);
        Assert.Equal("alaska-cabin-01", SceneManager.GetActiveScene().name);
        Assert.Equal(GameManager.Mode.onePlayer, GameManager.The.mode);
    }
}
