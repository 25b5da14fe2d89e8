/*
 * Runs one gameplay scene as a scene-wide singleton reached through The. It holds cross-scene
 * state in static fields: the destination door, the reset and full-HP flags, and the list of
 * chasing monsters that survive scene loads. Start sets up collisions, player count, spawn
 * position and camera view but leaves players uncontrollable. StartOver then moves the game from
 * IntoScene to GameWorld. Update drives the GameTimer from aState and watches for a lying player,
 * which leads through intoDie to gameOver. Scene changes (changeNewScene, Restart, SceneReset,
 * TurnNewScene) all call EndScene first, so the player lists are cleared before the next scene
 * builds them again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using bgw;
using UnityEngine;
using UnityEngine.SceneManagement;
using static PlayerControl;
using Object = UnityEngine.Object;

public class GameManager : MonoBehaviour {
    public enum PlayerFaceTo {
        Left,
        Right,
    }

    /// <summary>
    /// Update only moves into intoDie from GameWorld, and only moves out of it by calling gameOver
    /// once gameOverTimer completes; QTE, ChangingScene and intoDie leave GameTimer.Playing as it
    /// was.
    /// </summary>
    public enum State {
        GameWorld,
        GameDie,
        ItemMenu,
        QTE,
        EscapeMenu,
        ChangingScene,
        IntoScene,
        intoDie //只是中介階段
    }

    /// <summary>
    /// Falls back to a scene search when the cached instance is missing or destroyed; Awake
    /// overwrites the cache with the awakening instance.
    /// </summary>
    public static GameManager The {
        get {
            if (!the) {
                the = FindObjectOfType<GameManager>();
            }

            return the;
        }
        set => the = value;
    }

    public enum Mode {
        onePlayer,
        twoPlayer,
    }

    public enum RunMode { //正式發行模式
        test, //測試在Editor中的效果
        halfReal, //半模式:直接在Editor開啟遊戲時，會先到開始場景，但可以切換時間跟分割畫面使用
        Real, //真正模式:開啟遊戲一定會到開始場景
    }

    public enum Character {
        Man,
        Woman,
        SceneSet,
    }

    #region 角色

    public static System.Action OnPlayerDieRebackToGame; //用於玩家死亡回到遊戲場景後的動作
    public static string PreviousPlayerGoToPosition;
    public CameraMove aCameraMove;
    /// <summary>
    /// Static, so the list outlives the scene; Awake clears it for each new GameManager.
    /// </summary>
    public static List<Monster> AliveMonsterz = new List<Monster>();
    public List<Monster> AliveMonsterzRealOnly;


    public static Vector3 PlayerPosition;
    public StageCommand aStageCommand;

    public State aState;
    public UIHandle aUIHandle;
    public bool BlackToTurnNewScene;
    public static PlayerFaceTo aPlayerFaceTo = PlayerFaceTo.Right;

    #region 成員

    public static string ChangeToSceneName = "";
    public static string PlayerGoToPosition = "";
    public static string PreviousChangeScene;
    public GameObject DieCanvas;
    public GameObject BlackCanvas;
    public GameObject StartCanvas;
    public static List<GameObject> ChasingMonsterz = new List<GameObject>();
    public Mode mode;

    public bool MonsterChaseEnter;
    public NightVisionEffect nightVisionEffect;
    public Action OnEndScene;
    public GameObject PlayerMan, PlayerWoman;

    public GameObject NowPlayer;

    [Header("遊戲正式運行狀態")]
    public RunMode runMode;

    /// <summary>
    /// Selects the save slot that Load, OKDieUI and Save all pass to SaveSystem.
    /// </summary>
    public static int NowSaveBlockIndex = -2;
    public GameObject SaveUI;
    public static bool SceneResetMode = false;
    public Action StartOverAction;
    public bool TurningNewScene;
    public GameObject VentilationPipeWhenOnMask;
    public GameObject VentilationPipeWhenOffMask;
    internal static Vector3 PlayerLastPosition;
    #endregion
    #endregion

    #region 場景環境

    public static bool CrossSceneFullHp = false;

    public static List<GameObject> CrossSceneGameObjectz = new List<GameObject>();

    public static bool FastTurnScene = false;

    internal static PlayerControl.State NewSceneState = PlayerControl.State.Normal;

    public static bool IsChangingMan = false;

    public static bool LoadMode = false;
    private static GameManager the;
    private bool isStartOver;
    public float realSaveDelayTime = 1f, SaveShowTime = 2f;
    private AsyncOperation asyncOperation;
    private bool someoneDie;
    public CustumTimer gameOverTimer;
    public string TurnNewSceneName = "";
    public string preloadSceneName { get; protected set; }
    #endregion

    /// <summary>
    /// Records the monster in both static lists, sets the global MonsterChasing flag that Start
    /// reads in the next scene, and marks it DontDestroyOnLoad so it follows the player across
    /// scene loads.
    /// </summary>
    public static void AddChasingMonster(GameObject ChasingMonster) {
        print("新增追逐怪物:" + ChasingMonster.name + "。");
        DataCenter.GlobalDataBoolTable["MonsterChasing"] = true;
        CrossSceneGameObjectz.Add(ChasingMonster);
        ChasingMonsterz.Add(ChasingMonster);

        DontDestroyOnLoad(ChasingMonster);
    }

    /// <summary>
    /// Unlike GameObject.Find, this also matches inactive objects, because the search below
    /// includes inactive children; it returns the first name match in scene order, or null.
    /// </summary>
    public static GameObject BGWFind(string name) {
        var transforms = BGWFindObjectsOfTypeAll<Transform>();
        for (var i = 0; i < transforms.Count; i++) {
            if (transforms[i].name == name) {
                return transforms[i].gameObject;
            }
        }

        return null;
    }

    public static List<GameObject> BGWFindMany(string name) {
        var found = new List<GameObject>();
        var transforms = BGWFindObjectsOfTypeAll<Transform>();
        for (var i = 0; i < transforms.Count; i++) {
            if (transforms[i].name == name) {
                found.Add(transforms[i].gameObject);
            }
        }

        return found;
    }

    /// <summary>
    /// Walks the root objects of every loaded scene and collects components of T from whole
    /// hierarchies, inactive ones included; scenes that are still loading are skipped.
    /// </summary>
    public static List<T> BGWFindObjectsOfTypeAll<T>() {
        var results = new List<T>();
        for (var i = 0; i < SceneManager.sceneCount; i++) {
            var loadedScene = SceneManager.GetSceneAt(i);
            if (loadedScene.isLoaded) {
                foreach (var root in loadedScene.GetRootGameObjects()) {
                    results.AddRange(root.GetComponentsInChildren<T>(true));
                }
            }
        }

        return results;
    }

    /// <summary>
    /// The parameter is the name the deferred lambda captures; the scene teardown and the load run
    /// only when aStageCommand invokes BlackOverDoing, and until then the GameManager and every
    /// player are frozen in their stop states.
    /// </summary>
    public void changeNewScene(string ChangeToSceneName) {
        aState = State.ChangingScene; //自身停止所有動作

        PlayerControl.doForAllPlayers(p => { p.aState = PlayerControl.State.Stop; }); //兩個角色停止所有動作
        PreviousChangeScene = scene.Name;
        print("紀錄上一次場景:" + PreviousChangeScene);
        BlackCanvas.SetActive(true);

        aStageCommand.BlackOverDoing = () => {
            EndScene();
            MiddleScene.LoadNewScene(ChangeToSceneName);
        };
    }

    /// <summary>
    /// Reached from Update once gameOverTimer finishes in the intoDie state; it stops the game
    /// clock and audio and shows DieCanvas, whose confirmation presumably leads to OKDieUI.
    /// </summary>
    public void gameOver() {
        aState = State.GameDie;
        GameTimer.The.Playing = false;
        Sound.active.pauseAll();
        PlayerControl.doForAllPlayers(p => { p.aState = PlayerControl.State.died; }); //兩個角色停止所有動作
        DieCanvas.SetActive(true);
    }

    /// <summary>
    /// Shared teardown before any scene change: it clears the static player lists so the next
    /// scene's Start builds them fresh, then runs OnEndScene subscribers.
    /// </summary>
    public void EndScene() {
        foreach (var e in FindObjectsOfType<EfficacyUpper>()) {
            e.enabled = false;
        }

        PlayerControl.PLAYERS.Clear();
        PlayerControl.playersWithSeparate.Clear();
        MonsterChaseEnter = false;
        if (OnEndScene != null) {
            OnEndScene();
        }
    }

    public void Load() {
        var save = new SaveSystem();
        save.SaveBlockIndex = NowSaveBlockIndex;
        save.LoadAndRun();
    }

    /// <summary>
    /// The return-to-game callback is invoked once and then nulled so it cannot fire again on a
    /// later death, and only then is the current save slot reloaded.
    /// </summary>
    public void OKDieUI() {
        EndScene();
        if (OnPlayerDieRebackToGame != null) {
            print("OnPlayerDieRebackToGame");
            OnPlayerDieRebackToGame();
            OnPlayerDieRebackToGame = null;
        }

        var save = new SaveSystem();
        save.SaveBlockIndex = NowSaveBlockIndex;
        save.LoadAndRun();
    }

    public void Restart() {
        PlayerControl.The.aState = PlayerControl.State.Stop; //自身停止所有動作
        BlackCanvas.SetActive(true);
        aStageCommand.BlackOverDoing = () => {
            EndScene();
            scene.Restart();
        };
    }

    /// <summary>
    /// Unlike Restart, this sets SceneResetMode and stores the player's current position in the
    /// static PlayerPosition before restarting; Start clears the flag again.
    /// </summary>
    public void SceneReset() {
        PlayerControl.The.aState = PlayerControl.State.Stop; //自身停止所有動作
        BlackCanvas.SetActive(true);
        aStageCommand.BlackOverDoing = () => {
            EndScene();
            SceneResetMode = true;
            PlayerPosition = NowPlayer.transform.position;
            scene.Restart();
        };
    }

    /// <summary>
    /// 設定玩家控制器 (決定此玩家控制器的 畫面設定，如:色盲...等)
    /// </summary>
    /// <param name="playerControl">玩家控制器</param>
    public void SetupPlayerControl(PlayerControl playerControl) {
        // The layer name is built from a one-based player number, so PlayerIndex 0 gives
        // "player-1-only" and PlayerIndex 1 gives "player-2-only".
        var newLayer = LayerMask.NameToLayer("player-" + (playerControl.PlayerIndex + 1) + "-only");
        SetLayerRecursively(playerControl.UI, newLayer);
    }

    /// <summary>
    /// Keeps the two pipe variants mutually exclusive; either reference may be unset and is then
    /// skipped.
    /// </summary>
    public void SetVentilationPipe(bool On) {
        if (On) {
            if (VentilationPipeWhenOnMask) {
                VentilationPipeWhenOnMask.SetActive(true);
            }

            if (VentilationPipeWhenOffMask) {
                VentilationPipeWhenOffMask.SetActive(false);
            }
        }
        else {
            if (VentilationPipeWhenOnMask) {
                VentilationPipeWhenOnMask.SetActive(false);
            }

            if (VentilationPipeWhenOffMask) {
                VentilationPipeWhenOffMask.SetActive(true);
            }
        }
    }

    /// <summary>
    /// isStartOver is the signal Update uses to leave IntoScene, and StartOverAction already
    /// carries the Awake subscriber that enables player control.
    /// </summary>
    public void StartOver() {
        isStartOver = true;
        if (StartOverAction != null) {
            StartOverAction();
        }
    }

    public void ToSave() {
        StartCoroutine(Save());
    }


    /// <summary>
    /// The global MonsterChasing flag and MonsterChaseEnter are cleared only when the last chasing
    /// monster is removed, and the object is destroyed in every case.
    /// </summary>
    public static void RemoveChasingMonster(GameObject ChasingMonster) {
        print("移除追逐怪物:" + ChasingMonster.name + "。");
        CrossSceneGameObjectz.Remove(ChasingMonster);
        ChasingMonsterz.Remove(ChasingMonster);
        if (ChasingMonsterz.Count == 0) {
            print("已經沒有追逐怪物了。");
            The.MonsterChaseEnter = false;
            DataCenter.GlobalDataBoolTable["MonsterChasing"] = false;
        }

        Destroy(ChasingMonster);
    }

    public static void RemoveChasingMonsters() {
        The.MonsterChaseEnter = false;
        // Iterates backwards because RemoveChasingMonster removes from this same list; with three
        // monsters the indices 2, 1, 0 stay valid as the list shrinks.
        for (var i = ChasingMonsterz.Count - 1; i >= 0; i--) {
            RemoveChasingMonster(ChasingMonsterz[i]);
        }
    }

    /// <summary>
    /// 關於場景切換
    /// </summary>
    public void TurnNewScene() {
        TurningNewScene = true;
        EndScene();
        // A preload is reused only if it targets the same scene and has reached 0.9, the point
        // where Unity holds a load whose allowSceneActivation is false; otherwise the scene is
        // loaded fresh through MiddleScene.
        if (asyncOperation != null && preloadSceneName == TurnNewSceneName && asyncOperation.progress >= 0.9f) {
            allowPreload();
            print("(使用預讀場景)");
        }
        else {
            MiddleScene.LoadNewScene(TurnNewSceneName);
        }
    }

    private void Awake() {
        The = this;
        switch (runMode) {
            case RunMode.halfReal:
                DataCenter.setOrAddValueForBoolTable("PlayerControl.canUseSeparate", true);
                break;
            case RunMode.test:
                break;
            case RunMode.Real:
                break;
        }

        // Logs the current scene name together with the local time.
        print("場景:" + scene.Name + "，時間:" + DateTime.Now.ToString("yyyy-MM-dd tt hh:mm:ss"));

        if (!aUIHandle) {
            aUIHandle = FindObjectOfType<UIHandle>();
        }

        StartCanvas.SetActive(true);

        AliveMonsterz.Clear();

        // Subscribed in Awake so that StartOver both moves the game into GameWorld and makes every
        // registered player controllable.
        StartOverAction += () => {
            aState = State.GameWorld;
            PlayerControl.PLAYERS.ForEach(p => { p.Controllable = true; });
        };
    }

    private void unloadSprite() {
        var memory1 = System.GC.GetTotalMemory(false);
        print("size:" + memory1);

        print("clean spritez");

        var sprites = Resources.FindObjectsOfTypeAll<Sprite>();
        print(sprites.Length + " 個物件將被卸載");
        for (var i = 0; i < sprites.Length; i++) {
            print(sprites[i].name + " 被卸載");
            Resources.UnloadAsset(sprites[i]);
        }
    }

    private void OnDestroy() {
        PlayerControl.clearPlayers();
    }

    private IEnumerator Save() {
        SaveUI.SetActive(true);
        yield return new WaitForSeconds(realSaveDelayTime);
        var save = new SaveSystem();
        save.SaveBlockIndex = NowSaveBlockIndex;
        print(NowSaveBlockIndex + " 存檔");
        save.Save();
        save.SaveScreen();
        yield return new WaitForSecondsRealtime(SaveShowTime);
        SaveUI.SetActive(false);
    }

    /// <summary>
    /// Low background priority keeps the preload from competing with the running scene;
    /// LoadSceneAsync returns null when the name cannot be loaded, and then no preload is recorded.
    /// </summary>
    public void preloadScene(string sceneName) {
        Application.backgroundLoadingPriority = ThreadPriority.Low;
        preloadSceneName = sceneName;
        asyncOperation = SceneManager.LoadSceneAsync(sceneName);

        if (asyncOperation == null) {
            print("預讀失敗 " + sceneName + " 不存在");
            return;
        }

        // Holds the loaded scene back from activation until allowPreload switches this on.
        asyncOperation.allowSceneActivation = false;
    }

    public void allowPreload() {
        if (asyncOperation != null) {
            asyncOperation.allowSceneActivation = true;
        }
    }

    /// <summary>
    /// Walks the full hierarchy including inactive children; a null object is ignored.
    /// </summary>
    public static void SetLayerRecursively(GameObject obj, int newLayer) {
        if (null == obj) {
            return;
        }

        foreach (var trs in obj.GetComponentsInChildren<Transform>(true)) {
            trs.gameObject.layer = newLayer;
        }
    }

    private void spriteOverHandle() {
    }


    /// <summary>
    /// Runs once per scene. Players are registered by this point but stay uncontrollable until
    /// StartOver, and aState is set to IntoScene.
    /// </summary>
    IEnumerator Start() {
        Application.backgroundLoadingPriority = ThreadPriority.Normal;
        //全部角色間不碰撞
        Physics2D.IgnoreLayerCollision(LayerMap.player1, LayerMap.player1);
        Physics2D.IgnoreLayerCollision(LayerMap.player2, LayerMap.player2);
        Physics2D.IgnoreLayerCollision(LayerMap.player1, LayerMap.player2);
        Physics2D.IgnoreLayerCollision(LayerMap.Clip, LayerMap.player1);
        Physics2D.IgnoreLayerCollision(LayerMap.Clip, LayerMap.player2);

        //開始時儲存
        ToSave();

        // Assigns the same static list rather than a copy, so this field reflects later additions
        // to AliveMonsterz.
        AliveMonsterzRealOnly = AliveMonsterz;
        // The first scene stores the Inspector mode in the global float table; every later scene
        // reads that stored value back, so the first scene's mode wins.
        if (!DataCenter.GlobalDataFloatTable.ContainsKey("GameManager.mode")) {
            DataCenter.setOrAddValueForFloatTable("GameManager.mode", (int) mode);
        }
        else {
            mode = (Mode) (int) DataCenter.getOrAdd0FromFloatTable("GameManager.mode");
        }

        // The second player must be dropped before PLAYERS is copied into playersWithSeparate
        // below.
        if (mode == Mode.onePlayer && PlayerControl.PLAYERS.Count == 2 && PlayerControl.PLAYERS[1]) {
            PlayerControl.PLAYERS[1].gameObject.SetActive(false);
            PlayerControl.PLAYERS.RemoveAt(1);
        }

        PlayerControl.playersWithSeparate.AddRange(PlayerControl.PLAYERS);

        PlayerControl.PLAYERS.ForEach(p => { p.Controllable = false; });

        // Runs the start-canvas animation at 100 times speed.
        if (FastTurnScene) {
            StartCanvas.GetComponent<Animator>().speed = 100;
        }

        if (LoadMode) {
            LoadMode = false;
        }

        if (CrossSceneFullHp) {
            PlayerControl.The.HP.V = PlayerControl.The.HP.max;
        }

        aState = State.IntoScene;

        if (SceneResetMode) {
            SceneResetMode = false;
        }


        // The door name is consumed once: the player moves to the object with that name if one is
        // found (GameObject.Find sees only active objects), the name is remembered as
        // PreviousPlayerGoToPosition, and the field is reset to empty.
        if (PlayerGoToPosition != "") {
            var DoorGoal = GameObject.Find(PlayerGoToPosition);
            PreviousPlayerGoToPosition = PlayerGoToPosition;
            if (DoorGoal) {
                NowPlayer.transform.position = DoorGoal.transform.position;
            }
            else {
                Debug.LogWarning("[ERROR]不正確定移動目的地，所以位置使用場景預設位置。");
            }

            PlayerGoToPosition = "";
        }

        // Makes sure the key exists before the read on the next line.
        if (!DataCenter.GlobalDataBoolTable.ContainsKey("MonsterChasing")) {
            DataCenter.GlobalDataBoolTable["MonsterChasing"] = false;
        }

        if (DataCenter.GlobalDataBoolTable["MonsterChasing"]) { //如果已經被獵人追逐
            WhenMonsterChasingLockDoor();
        }

        //二個角色間不碰撞
        Physics2D.IgnoreLayerCollision(LayerMap.Monster, LayerMap.Monster);
        Physics2D.IgnoreLayerCollision(LayerMap.Monster, LayerMap.MonsterDie);
        Physics2D.IgnoreLayerCollision(LayerMap.Monster, LayerMap.PenetrateAirGround);
        Physics2D.IgnoreLayerCollision(LayerMap.Monster, LayerMap.SceneItem);
        Physics2D.IgnoreLayerCollision(LayerMap.player1, LayerMap.SceneItem);
        Physics2D.IgnoreLayerCollision(LayerMap.player2, LayerMap.SceneItem);

        switch (mode) {
            case Mode.onePlayer:
                ViewManager.active.SwitchTo(ViewManager.ViewCameraType.down);
                break;
            case Mode.twoPlayer:
                ViewManager.active.SwitchTo(ViewManager.ViewCameraType.split);
                break;
        }

        yield return null;
    }

    /// <summary>
    /// GameTimer.Playing follows the state each frame. The death check runs only in GameWorld, and
    /// the intoDie branch is tested afterwards, so the frame that enters intoDie already advances
    /// the freshly refreshed gameOverTimer.
    /// </summary>
    private void Update() {
        switch (aState) {
            case State.GameWorld:
                GameTimer.The.Playing = true;
                break;
            case State.ItemMenu:
                GameTimer.The.Playing = false;
                break;
            case State.IntoScene:
                GameTimer.The.Playing = true;
                if (isStartOver) {
                    aState = State.GameWorld;
                }

                break;
            case State.EscapeMenu:
                GameTimer.The.Playing = false;
                break;
            case State.GameDie:
                GameTimer.The.Playing = false;
                break;
        }

        if (aState == State.GameWorld) {
            // One player in the Lying state is enough to start the game-over countdown.
            someoneDie = (PlayerControl.PLAYERS.FindIndex((p) => { return p.aState == PlayerControl.State.Lying; }) != -1);
            if (someoneDie) {
                aState = State.intoDie;
                PlayerControl.PLAYERS.ForEach(p => {
                    p.Controllable = false;
                    p.SetNormalCorrectAnimationState();
                });
                gameOverTimer.refresh();
            }
        }

        if (aState == State.intoDie) {
            gameOverTimer.update(GameTimer.DeltaTime);
            if (gameOverTimer.completed) {
                gameOver();
            }
        }

        spriteOverHandle();
    }

    private void WhenMonsterChasingLockDoor() {
        // A linecast whose start and end are the same point acts as a point query at the player's
        // position, returning every collider there; doors among them get a delayed survey.
        var allHit =
            Physics2D.LinecastAll(NowPlayer.transform.position, NowPlayer.transform.position); //碰撞物件
        foreach (var hit in allHit) {
            if (hit.collider.GetComponent<SurveyObject_Door>()) { //找到為門的物件
                var aSurveyObject = hit.collider.GetComponent<SurveyObject>();
                if (aSurveyObject) {
                    print("aSurveyObject.SetDelayCanSurvey();");
                    aSurveyObject.SetDelayCanSurvey();
                }
            }
        }
    }

    public float playerHurtStopSecond = 0.25f;


    /// <summary>
    /// A short hit-stop of playerHurtStopSecond real seconds.
    /// </summary>
    public void callWaitSecond() {
        StartCoroutine(waitSecond(playerHurtStopSecond));
    }

    IEnumerator waitSecond(float sec) {
        GameTimer.The.enabled = false;
        // Time.timeScale 0 freezes scaled time, so the wait below must use real time; afterwards
        // the timeScale is set back to 1 and the GameTimer resumes.
        Time.timeScale = 0;
        GameTimer.The.Playing = false;
        GameTimer.The.aDeltaTime = 0;

        yield return new WaitForSecondsRealtime(sec);
        GameTimer.The.enabled = true;
        Time.timeScale = 1;
        GameTimer.The.Playing = true;
    }

    /// <summary>
    /// Builds the path by climbing parents, so a leaf under Root/Arm gives "Root/Arm/Leaf".
    /// </summary>
    public static string GetGameObjectPath(Transform transform) {
        string path = transform.name;
 
        while (transform.parent != null) {
            transform = transform.parent;
            path = transform.name + "/" + path;
        }
        return path;
    }
}

public static class GameObjectExtensions {
    public static bool IsDestroyed(this GameObject gameObject) {
        // UnityEngine overloads the == opreator for the GameObject type
        // and returns null when the object has been destroyed, but 
        // actually the object is still there but has not been cleaned up yet
        // if we test both we can determine if the object has been destroyed.
        return gameObject == null && !ReferenceEquals(gameObject, null);
    }}
