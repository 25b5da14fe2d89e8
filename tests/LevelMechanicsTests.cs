/*
 * Drives the game's levels through an engine host that runs frames and seconds and holds keys,
 * then checks game state. Each test starts a new game with Enter, puts the player somewhere with
 * At, and presses keys with Key. Log adds a MessageLog to a named object, so messages sent to that
 * object by name are recorded in order. Tests share static singletons, the DataCenter tables and
 * Time.timeScale. Dispose sets two flags on f before the base teardown. Some tests build their own
 * scene or bare objects and skip Enter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using bgw;
using DrareTor.PlugAndPlayJoystick;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// What a message sent with DontRequireReceiver reaches when the scene's object holds this (no game class
// receives these messages).
public class MessageLog : MonoBehaviour
{
    /// <summary>
    /// Names are appended in arrival order and never removed, so a message that arrives twice
    /// appears twice and the exact-array checks fail.
    /// </summary>
    public readonly List<string> Got = new List<string>();
    /// <summary>
    /// Each private method is found by name through Unity messaging and adds its own name to Got.
    /// </summary>
    void PlayerShotMonster() { Got.Add("PlayerShotMonster"); }
    void OnMonsterHurt() { Got.Add("OnMonsterHurt"); }
    void OnMonsterContinueHurt() { Got.Add("OnMonsterContinueHurt"); }
    void OnPlayerCome() { Got.Add("OnPlayerCome"); }
    void OnBurn() { Got.Add("OnBurn"); }
    void OnLifeStampede() { Got.Add("OnLifeStampede"); }
}

// The PC levels' fighting (G7), the double (G8), co-op (G9), monsters and hazards (G10), the QTE (G12) and
// the scene furniture (G14), in the levels of run/ entered as the menus enter them, driven by keys.
public class LevelMechanicsTests : EngineTest, IDisposable
{
    /// <summary>
    /// Read again on every use, so after Enter starts a new game P and GM refer to that game's
    /// player and manager.
    /// </summary>
    static PlayerControl P { get { return PlayerControl.The; } }
    static GameManager GM { get { return GameManager.The; } }
    /// <summary>
    /// Default height for At; later checks compare against it, such as the ammo box at (69, Attic,
    /// 0) and the partner rising above y 8.
    /// </summary>
    const float Attic = 8;

    /// <summary>
    /// xUnit builds a new instance for every test, so each test starts with the language set.
    /// </summary>
    public LevelMechanicsTests() { LanguageSystem.NowLanguage = "English"; }

    /// <summary>
    /// The class lists IDisposable again, so the interface call reaches this method, which hides
    /// the base method. It sets the two flags on f before the base teardown runs.
    /// </summary>
    public new void Dispose()
    {
        f.InTimeSave = true;
        f.DebugMode = false;
        base.Dispose();
    }

    // A new game in the cabin (1P) or at the door (2P), past the start canvas.
    static void Enter(bool door = false)
    {
        Scenes.RegisterAll(false);
        // door selects the two-player start at the door. Otherwise the standard start is used with
        // the argument 2.
        if (door) GameFlow.startNewGameAtChooseDoor(); else GameFlow.startNewGameAtStandard(2);
        EngineHost.Frame();
        // One frame lets the new game begin. The 1.6 seconds then run it past the start canvas
        // before the test acts.
        EngineHost.Seconds(1.6f);
    }

    static void Key(KeyCode key, int frames = 1)
    {
        // The key stays down for the given frames and then comes up for one frame. For example,
        // Key(Space, 40) gives 40 held frames and one released frame, so consecutive calls count
        // as separate presses.
        EngineHost.HeldKeys.Add(key);
        EngineHost.Frames(frames);
        EngineHost.HeldKeys.Remove(key);
        EngineHost.Frame();
    }

    static void At(float x, float y = Attic)
    {
        // Moves the player directly, skipping walking, at z 0. The 0.1 seconds let triggers and
        // monster checkers see the new position.
        P.transform.position = new Vector3(x, y, 0);
        EngineHost.Seconds(0.1f);
    }

    static GameObject Find(string name) { return GameManager.BGWFind(name); }
    static T Find<T>(string name) { return Find(name).GetComponent<T>(); }
    /// <summary>
    /// Adds a new MessageLog on every call. Calling it twice on one object leaves two logs, each
    /// recording every message.
    /// </summary>
    static MessageLog Log(string name) { return Find(name).AddComponent<MessageLog>(); }
    /// <summary>
    /// The sound is a child of the player found by name. The check fails with an exception if no
    /// such child exists.
    /// </summary>
    static bool Playing(string sound) { return P.transform.Find(sound).GetComponent<AudioSource>().isPlaying; }

    [Fact]
    public void MeleeChoosesTheKickOrTheButtstockShotsHitTheNearestMonsterButNotThroughGroundAndTheClipReloads()
    {
        Enter();
        var crawler = Log("crawler");
        // At x 38.8, next to the crawler, J picks attack2. The kick-miss sound plays at once, and
        // 0.4 seconds later the kick sound plays and the crawler has been hurt exactly once.
        At(38.8f);
        Key(KeyCode.J);
        Assert.True(P.aThreePartAniamtorController.CheckFullState("attack2"));
        Assert.True(Playing("kick-miss"));
        EngineHost.Seconds(0.4f);
        Assert.True(Playing("kick"));
        Assert.Equal(new[] { "OnMonsterHurt" }, crawler.Got);

        At(46.6f);
        Key(KeyCode.J);
        // At x 46.6 the same key picks attack1 instead.
        Assert.True(P.aThreePartAniamtorController.CheckFullState("attack1"));
        EngineHost.Seconds(0.5f);
        var ghoul = Find<Life>("ghoul");
        var shots = ghoul.gameObject.AddComponent<MessageLog>();
        // K enters aim mode, and the next J becomes a shot at the nearest monster. The ghoul drops
        // to 2 HP, receives one PlayerShotMonster, and the HUD reads 5/12.
        Key(KeyCode.K);
        Assert.True(P.AimMode);
        Key(KeyCode.J);
        Assert.Equal("ghoul", P.HitName);
        Assert.Equal(2, ghoul.HP.V);
        Assert.Equal(1, shots.Got.Count(m => m == "PlayerShotMonster"));
        Assert.Equal("5/12", P.characterUI.BulletText.text);

        At(50.5f);
        EngineHost.Seconds(0.4f);
        Key(KeyCode.J);
        // At x 50.5 the shot hits nothing. HitName is set to the no-hit text and the clip still
        // drops from 5 to 4. After 1.5 seconds it stays at 4.
        Assert.Equal("(未射擊到任何物件)", P.HitName);
        Assert.Equal(4, P.clipManager.EquipClip.V);
        EngineHost.Seconds(1.5f);
        Assert.Equal(4, P.clipManager.EquipClip.V);

        // A round a second.
        Key(KeyCode.K);
        // From 4/12, K reloads one round per second. After 1.1 seconds the HUD reads 5/11 and
        // after 2.1 seconds it reads 6/10, each round moving from reserve to clip.
        EngineHost.Seconds(1.1f);
        Assert.Equal("5/11", P.characterUI.BulletText.text);
        EngineHost.Seconds(1f);
        Assert.Equal("6/10", P.characterUI.BulletText.text);
        // The HUD's bar and the double hold values of their own.
        Assert.NotSame(P.clipManager.EquipClip, Find<ScaleBar>("ammo-bar").Value);
        Assert.NotSame(P.aPlayerControlInput, P.SeparatePrefab.GetComponent<PlayerControl>().aPlayerControlInput);
    }

    [Fact]
    public void TheDoubleIsSummonedTakesControlSwapsWithTheBodyAndIsRecalledWithNightVisionOnItsSide()
    {
        Enter();
        // The double is allowed only through this table entry.
        DataCenter.GlobalDataBoolTable["PlayerControl.canUseSeparate"] = true;
        var nightVision = P.nightVisionHandle.NightVisionLight;
        // A 40-frame hold of Space summons nothing. The 55-frame hold that follows creates the
        // double.
        Key(KeyCode.Space, 40);
        Assert.Null(P.SeparateReal);
        Key(KeyCode.Space, 55);
        var body = P.separatePlayerControl;
        Assert.True(body.IsSeparate);
        Assert.Same(body, P.aCameraMove.target);
        // With the double out, the camera follows it, the player loses control, and night vision
        // turns on.
        Assert.False(P.Controllable);
        Assert.True(nightVision.activeSelf);
        // Holding D for 30 frames moves only the double. The player stays at x 0 and the double
        // passes x 1.5.
        Key(KeyCode.D, 30);
        Assert.Equal(0, P.transform.position.x);
        Assert.True(body.transform.position.x > 1.5f);

        // Each single Space press swaps control. The camera target and night vision follow whoever
        // is on the double's side.
        Key(KeyCode.Space);
        Assert.True(P.Controllable);
        Assert.False(body.Controllable);
        Assert.Same(P, P.aCameraMove.target);
        Assert.False(nightVision.activeSelf);
        Key(KeyCode.Space);
        Assert.True(body.Controllable);
        Assert.True(nightVision.activeSelf);

        // A 60-frame hold recalls the double. Mode returns to none and exactly one entry is left
        // in playersWithSeparate.
        Key(KeyCode.Space, 60);
        EngineHost.Frame();
        Assert.False(P.SeparateReal);
        Assert.Equal(PlayerControl.SeparateMode.none, P.separateMode);
        Assert.True(P.Controllable);
        Assert.Same(P, P.aCameraMove.target);
        Assert.False(nightVision.activeSelf);
        Assert.Single(PlayerControl.playersWithSeparate);
    }

    [Fact]
    public void HealingSpendsACupForEveryLivePlayerAroundAndAPushLaunchesTheJumpingPartner()
    {
        Enter(door: true);
        var her = PlayerControl.PLAYERS[1];
        P.HP.V = 2;
        her.HP.V = 4;
        // Holding O for 52 frames heals both players at once. Their cups end at 1 and 2, and HP
        // rises by about 5: from 2 to 7–7.2 and from 4 to 9–9.2.
        Key(KeyCode.O, 52);
        Assert.Equal(1, P.HealCup.V);
        Assert.Equal(2, her.HealCup.V);
        Assert.InRange(P.HP.V, 7, 7.2f);
        Assert.InRange(her.HP.V, 9, 9.2f);

        Key(KeyCode.I);
        Assert.True(P.aThreePartAniamtorController.CheckFullState("push"));
        // Keypad0 after the push turns it into push2. Within 0.5 seconds the partner is above y 8,
        // the height At uses.
        Key(KeyCode.Keypad0);
        EngineHost.Seconds(0.3f);
        Assert.True(P.aThreePartAniamtorController.CheckFullState("push2"));
        EngineHost.Seconds(0.5f);
        Assert.True(her.transform.position.y > 8);

        // Down, she leaves her help area where she fell; the game-over count takes control from everyone.
        EngineHost.Seconds(3);
        // Two frames after her HP reaches 0 she is lying, her help area is unparented at her
        // position showing HELP, and the manager is in intoDie.
        her.HP.V = 0;
        EngineHost.Frames(2);
        Assert.Equal(PlayerControl.State.Lying, her.aState);
        Assert.Null(her.HelpArea.transform.parent);
        Assert.Equal(her.transform.position, her.HelpArea.transform.position);
        Assert.Equal("HELP", her.HelpArea.GetComponent<SurveyObject>().ShowEBoxText);
        Assert.Equal(GameManager.State.intoDie, GM.aState);
        Assert.False(P.Controllable);
    }

    [Fact]
    public void MonstersRegisterAndLeaveWhenKilledAndTheIronDoorFallsDroppingItsLoot()
    {
        Enter();
        // Monsters are listed in this order right after entry, including the door slab.
        Assert.Equal(new[] { "crawler", "mimesis", "ghoul", "lurker", "door-slab", "boss" }, GameManager.AliveMonsterz.Select(m => m.name));
        At(46.6f);
        Assert.Equal("ghoul", P.aMonsterCheckerUp.GetNearest(P.transform).name);
        // The player counts as a live player for their own heal area.
        Assert.Contains(P, P.HealAreaPlayerChecker.GetLivePlayerz());
        var seen = Log("ghoul");
        var clawed = P.gameObject.AddComponent<MessageLog>();
        EngineHost.Frame();
        // A single frame at x 46.6 is enough for the ghoul to be told the player came. At x 47.1
        // the player receives OnMonsterContinueHurt.
        Assert.Contains("OnPlayerCome", seen.Got);
        At(47.1f);
        Assert.Contains("OnMonsterContinueHurt", clawed.Got);
        // Its body out of reach, its claws still in it keep it listed.
        At(45.85f);
        Assert.Contains(Find<Monster>("ghoul"), P.aMonsterCheckerUp.Monsterz);
        At(47.1f);

        Key(KeyCode.K);
        // Aim, then three shots 0.5 seconds apart remove the ghoul from the alive list.
        for (int i = 0; i < 3; i++) { Key(KeyCode.J); EngineHost.Seconds(0.5f); }
        Assert.DoesNotContain("ghoul", GameManager.AliveMonsterz.Select(m => m.name));

        At(67);
        var door = Find<IronDoor>("iron-door");
        // Three hits at x 67 drop the iron door. The slab object is gone, its table entry is
        // false, the ammo box sits at (69, Attic, 0), and the slab leaves the alive list.
        for (int i = 0; i < 3; i++) { Key(KeyCode.J); EngineHost.Seconds(0.5f); }
        Assert.True(door.Down);
        Assert.True(door.aAnimator.GetCurrentAnimatorStateInfo(0).IsName("down"));
        Assert.False(Find("door-slab"));
        Assert.False(DataCenter.GlobalDataBoolTable["door-slab"]);
        Assert.Equal(new Vector3(69, Attic, 0), GameObject.Find("ammo-box").transform.position);
        Assert.Equal(new[] { "crawler", "mimesis", "lurker", "boss" }, GameManager.AliveMonsterz.Select(m => m.name));

        // What is hidden at start to be copied when its holder is destroyed shows as the copy.
        var holder = new GameObject("loot-holder").AddComponent<IfDestroyThrow>();
        holder.copyGameObject = new GameObject("loot");
        holder.startDesactive = true;
        EngineHost.Frame();
        // One frame after creation the copy is already hidden because startDesactive is set.
        Assert.False(holder.copyGameObject.activeSelf);
        UnityEngine.Object.Destroy(holder.gameObject);
        EngineHost.Frame();
        // Destroy takes effect at the end of the frame, so a frame runs first. The copy then
        // appears under Unity's "(Clone)" name.
        Assert.True(GameObject.Find("loot(Clone)"));
    }

    [Fact]
    public void TheMimicTurnsFromACupIntoAMonsterWhenAPlayerComes()
    {
        Enter();
        var cup = Find("cup");
        Assert.True(cup.activeSelf);
        Assert.False(Find("mimic").activeSelf);
        // At x 42.6 the cup stays. At x 43.2 the cup hides and the mimic appears and is registered
        // as alive.
        At(42.6f);
        Assert.True(cup.activeSelf);
        At(43.2f);
        Assert.False(cup.activeSelf);
        Assert.True(Find("mimic").activeSelf);
        Assert.Contains("mimic", GameManager.AliveMonsterz.Select(m => m.name));
        EngineHost.Seconds(0.7f);
        // Within 0.7 seconds the mimesis object is inactive. Destroying it then removes it from
        // the alive list after one frame.
        Assert.False(Find("mimesis").activeSelf);
        var mimesis = Find<Mimesis>("mimesis");
        UnityEngine.Object.Destroy(mimesis.gameObject);
        EngineHost.Frame();
        Assert.DoesNotContain(mimesis, GameManager.AliveMonsterz);
    }

    [Fact]
    public void FireBurnsItsTargetStampingReachesTheMonsterTheGateOpensUnderFootAndTheBossHandStopsInTheSteam()
    {
        Enter();
        EngineHost.Seconds(0.5f);
        var hand = Find<HandAttack>("boss-hand");
        // At 2 seconds after the start canvas the hand is in hand-attack1 with its sound playing.
        // At 4.5 seconds it is in hand-attack4, holding the scene's steam object.
        Assert.True(hand.animator.GetCurrentAnimatorStateInfo(0).IsName("hand-attack1"));
        Assert.True(hand.attackSound.audioSource.isPlaying);
        EngineHost.Seconds(2.5f);
        Assert.True(hand.animator.GetCurrentAnimatorStateInfo(0).IsName("hand-attack4"));
        Assert.Same(Find<SceneObject_Steam>("steam"), hand.steam);

        var oil = Log("oil-can");
        // At (-5, 0, 0) the oil can gets nothing in 0.2 seconds and exactly one OnBurn by 0.4
        // seconds.
        oil.transform.position = new Vector3(-5, 0, 0);
        EngineHost.Seconds(0.2f);
        Assert.Empty(oil.Got);
        EngineHost.Seconds(0.2f);
        Assert.Equal(new[] { "OnBurn" }, oil.Got);

        var crawler = Log("crawler");
        // Standing at (40, 9.5) over the crawler delivers OnLifeStampede within 0.4 seconds.
        At(40, Attic + 1.5f);
        EngineHost.Seconds(0.3f);
        Assert.Contains("OnLifeStampede", crawler.Got);

        var bars = Find("bars");
        Assert.True(bars.activeSelf);
        // Standing at x 60 hides the bars. Stepping back to x 58 shows them again.
        At(60);
        EngineHost.Seconds(0.3f);
        Assert.False(bars.activeSelf);
        At(58);
        EngineHost.Seconds(0.3f);
        Assert.True(bars.activeSelf);
    }

    [Fact]
    public void TheQteBarSweepsAndJInsideTheGreenAreaWinsOutsideOrLateLoses()
    {
        Enter();
        var qte = Find<QTEGame>("qte-game");
        bool won = false, lost = false;
        qte.OnWin = () => won = true;
        qte.OnLose = () => lost = true;
        // The scene's QTE button starts the game and puts the manager in the QTE state.
        GameObject.Find("btn-qte").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(GameManager.State.QTE, GM.aState);
        // With X at 0.4 the bar is in the green area after two frames, On is set, and the J prompt
        // shows. A J press wins within 0.5 seconds.
        qte.X = 0.4f;
        EngineHost.Frames(2);
        Assert.True(qte.On);
        Assert.True(qte.J.activeSelf);
        Key(KeyCode.J);
        EngineHost.Seconds(0.5f);
        Assert.True(won);
        Assert.False(lost);

        qte.GameStart();
        // X at −π/2 puts the bar outside the green area, so a J press there loses.
        qte.X = -Mathf.PI / 2;
        EngineHost.Frame();
        Assert.False(qte.On);
        Key(KeyCode.J);
        EngineHost.Seconds(0.5f);
        Assert.True(lost);

        // The round over, a press with the bar brought into the green area wins nothing.
        won = false;
        qte.X = 0.4f;
        EngineHost.Frames(2);
        Assert.True(qte.On);
        Key(KeyCode.J);
        EngineHost.Seconds(0.5f);
        Assert.False(won);
    }

    [Fact]
    public void TheQteRunsOnRealTimeSweepsOnceIn2PiOverSpeedAndIsLostWhenTimeRunsOut()
    {
        Enter();
        var qte = Find<QTEGame>("qte-game");
        var bar = qte.Bar.transform;
        qte.GameStart();
        qte.X = -Mathf.PI / 2;
        // With timeScale at 0, the bar still moves, which shows it runs on real time. X at −π/2
        // puts it at −2, π/Speed seconds later it is at +2, and π/Speed seconds after that it is
        // back at −2.
        Time.timeScale = 0;
        EngineHost.Frame();
        Assert.Equal(-2, bar.localPosition.x, 2);
        EngineHost.Seconds(Mathf.PI / qte.Speed);
        Assert.Equal(2, bar.localPosition.x, 1);
        EngineHost.Seconds(Mathf.PI / qte.Speed);
        Assert.Equal(-2, bar.localPosition.x, 1);
        Assert.True(qte.Playing);
        // This brings the total time to exactly LoseTimeTrigger. At that point the game stops and
        // the red area plays "red".
        EngineHost.Seconds(qte.LoseTimeTrigger - 2 * Mathf.PI / qte.Speed);
        Assert.False(qte.Playing);
        Assert.True(qte.RedArea.GetCurrentAnimatorStateInfo(0).IsName("red"));
        Time.timeScale = 1;

        // With NoTimeLimit set, a one-second trigger passes 1.5 seconds with no effect: the game
        // keeps playing and the red area stays at "none".
        qte.NoTimeLimit = true;
        qte.LoseTimeTrigger = 1;
        qte.GameStart();
        EngineHost.Seconds(1.5f);
        Assert.True(qte.Playing);
        Assert.True(qte.RedArea.GetCurrentAnimatorStateInfo(0).IsName("none"));
    }

    [Fact]
    public void TheElevatorBringsTheSecondPlayerInTwoPlayerModeAndSceneFurnitureStartsOnItsOwn()
    {
        Scenes.RegisterAll(false);
        GameFlow.startNewGameAtChooseDoor();
        // In the door start, she is hidden at first and the player faces right.
        EngineHost.Frames(2);
        var her = GM.PlayerWoman;
        var led = Find<ElevatorLED>("floor-display");
        Assert.False(her.activeSelf);
        Assert.Equal(GameManager.PlayerFaceTo.Right, GameManager.aPlayerFaceTo);
        EngineHost.Seconds(0.4f);
        // At 0.4 seconds the floor display is counting at animator speed 2. At 0.8 seconds its
        // animator is disabled and she is still hidden, and by 1.3 seconds she is active.
        Assert.True(led.aAnimator.GetCurrentAnimatorStateInfo(0).IsName("count"));
        Assert.Equal(2, led.aAnimator.speed);
        EngineHost.Seconds(0.4f);
        Assert.False(led.aAnimator.enabled);
        Assert.False(her.activeSelf);
        EngineHost.Seconds(0.5f);
        Assert.True(her.activeSelf);
        var music = GameObject.Find("background-music:music-door");
        // The door scene's music object sits at the main camera's position.
        Assert.Equal(Camera.main.transform.position, music.transform.position);

        // One player: the elevator leaves and she stays away.
        DataCenter.GlobalDataFloatTable.Clear();
        Enter();
        // The door is surveyed by message. After 2.5 seconds the active scene is alaska-door, the
        // elevator is hidden, and she stays hidden.
        Find<SurveyObject_Door>("door-to-outside").SendMessage("OnSurvey");
        EngineHost.Seconds(2.5f);
        Assert.Equal("alaska-door", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.False(Find("elevator").activeSelf);
        Assert.False(GM.PlayerWoman.activeSelf);
    }

    [Fact]
    public void TheCabinWindowSnowsAfterTwoSecondsAndTheCreakyBoardTellsWhatTouchedIt()
    {
        Enter();
        Assert.False(Find("snowfall").activeSelf);
        EngineHost.Seconds(0.5f);
        // Enter already spent 1.6 seconds, so the snow appears at about 2.1 seconds into the new
        // game.
        Assert.True(Find("snowfall").activeSelf);
        var saved = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        // Console output is captured only while the player steps onto the board. The finally block
        // restores it even if At throws.
        try { At(37.5f); }
        finally { Console.SetOut(saved); }
        Assert.Contains("creaky-board trigger", output.ToString());
    }

    // A level that is entered again finds its lasting objects as the table keeps them: GameSystem calls
    // BGWStart on its children, and a Life that dies records its object as gone.
    [Fact]
    public void GameSystemRestoresLastingObjectsAndALifeThatDiesRecordsItsObjectAsGone()
    {
        EngineHost.RegisterScene("episode", () =>
        {
            // A bare episode scene: a GameSystem with one child crate that has ForeverGameObject
            // and a one-HP Life.
            var system = new GameObject("GameSystem").AddComponent<GameSystem>();
            system.ep = 1;
            system.type = GameSystem.Type.intoGame;
            system.cameraAgent = system.gameObject.AddComponent<CameraAgent>();
            system.buttonLeft = system.gameObject.AddComponent<UIButtonToAxis>();
            // Both button fields point to the same component.
            system.buttonRight = system.buttonLeft;
            var crate = new GameObject("crate");
            crate.transform.SetParent(system.transform);
            crate.AddComponent<ForeverGameObject>();
            var life = crate.AddComponent<Life>();
            life.HP = new LockFloat { max = 1, V = 1 };
            life.IgnoreHurtTimer = new Trigger.Time { FirstTrigger = true };
            life.DontDelete = true;
        });
        EngineHost.LoadScene("episode");
        EngineHost.Frame();
        // After loading and one frame, the crate is recorded under its own name as present.
        Assert.True(DataCenter.GlobalDataBoolTable["crate"]);
        // One point of damage with no player takes the 1 HP to 0, and the entry turns false.
        GameObject.Find("crate").GetComponent<Life>().BeHurt((PlayerControl)null, 1);
        Assert.False(DataCenter.GlobalDataBoolTable["crate"]);
        EngineHost.LoadScene("episode");
        EngineHost.Frame();
        // After a reload, GameObject.Find, which skips inactive objects, cannot see the crate.
        // BGWFind finds it inactive.
        Assert.Null(GameObject.Find("crate"));
        Assert.False(GameManager.BGWFind("crate").activeSelf);
    }

    [Fact]
    public void MonsterHelperFacesByDirectionOrTowardsATarget()
    {
        var unit = new GameObject("unit").transform;
        var target = new GameObject("target").transform;
        // Direction −1 with scale 2 gives x scale −2. Direction 0 and the single-argument call
        // with 5 both leave it at −2.
        MonsterHelper.faceTo(unit, -1, 2);
        Assert.Equal(-2, unit.localScale.x);
        MonsterHelper.faceTo(unit, 0, 2);
        Assert.Equal(-2, unit.localScale.x);
        MonsterHelper.faceTo(unit, 5);
        Assert.Equal(-2, unit.localScale.x);
        // The target sits at the same origin, so facing it gives x scale 1. After the unit moves
        // to x 0.1 with the target to its left, facing with scale 3 gives −3.
        MonsterHelper.faceTo(unit, target);
        Assert.Equal(1, unit.localScale.x);
        unit.position = new Vector3(0.1f, 0, 0);
        MonsterHelper.faceTo(unit, target, 3);
        Assert.Equal(-3, unit.localScale.x);
    }

    [Fact]
    public void AnAttackIsRegisteredOnceByReferenceAndOneUnregisterRemovesIt()
    {
        Attack.clear();
        var a = new Attack { hurt = 1 };
        var same = new Attack { hurt = 1 };
        Attack.register(a);
        // Registering the same object twice still needs only one unregister. A separate object
        // with equal fields is not registered.
        Attack.register(a);
        Assert.True(Attack.isRegister(a));
        Assert.False(Attack.isRegister(same));
        Attack.unregister(a);
        Assert.False(Attack.isRegister(a));
        Attack.register(same);
        // clear empties the registry, including objects registered after an unregister.
        Attack.clear();
        Assert.False(Attack.isRegister(same));
    }

    [Fact]
    public void TheReserveFillsTheClipUpToWhatEitherHoldsAndAmmoAboveTheReserveMaxIsReported()
    {
        var clip = new ClipManager { EquipClip = new LockFloat { max = 6, V = 5 }, ReserveClip = new LockFloat { max = 12, V = 0.5f } };
        // Only the missing 0.5 fits into the clip, so 5 of 6 with 0.5 in reserve becomes 5.5 and
        // 0.
        clip.PutReserveToEquip();
        Assert.Equal(5.5f, clip.EquipClip.V);
        Assert.Equal(0, clip.ReserveClip.V);
        float over;
        // Adding 10 to an empty reserve of max 12 leaves 0 over. Adding 5 more would reach 15, so
        // the reserve caps at 12 and 3 is reported.
        clip.GetClip(10, out over);
        Assert.Equal(0, over);
        clip.GetClip(5, out over);
        Assert.Equal(3, over);
        Assert.Equal(12, clip.ReserveClip.V);
        // Filling the clip again moves only 0.5, leaving 6 and 11.5.
        clip.PutReserveToEquip();
        Assert.Equal(6, clip.EquipClip.V);
        Assert.Equal(11.5f, clip.ReserveClip.V);
        Assert.True(clip.HasEnoughClipToShot());
        clip.EquipClip.V = 0.5f;
        // A clip of 0.5 is not enough for a shot. A full clip of 6 is.
        Assert.False(clip.HasEnoughClipToShot());
        // The text is a fixed prefix followed by clip value, clip max, reserve value and reserve
        // max.
        Assert.Equal("無名武器:0.5/6/11.5/12", clip.ToString());
    }
}
