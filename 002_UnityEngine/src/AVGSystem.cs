/*
 * Runs a line-based dialogue script. A start method splits a TextAsset into linez, sets Index to 0
 * and calls OK. OK matches the current line against a long chain of command prefixes that begin
 * with CommandSign. Command lines change game, scene, audio or UI state and then call
 * AddIndexAndHandleOKOrEnd, which moves Index on and calls OK again. Dialogue lines go to the
 * effect text component and wait for input in Update, which also drives the choice panel and the
 * skip loop. Commands that wait set canNotOkToNext until their callback resumes the chain, and End
 * restores control and fires the end callbacks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.Collections;

/// <summary>
/// Each instance holds one running story, so Index, linez, canNotOkToNext, chooseState and the
/// preload fields belong to that instance. The stop-all command reaches two instances through
/// ManyAvgManager and calls End on each of them.
/// </summary>
public class AVGSystem : MonoBehaviour
{
    /// <summary>
    /// 翻譯模式
    /// </summary>
    public bool translate = true;


    /// <summary>
    /// Full-width bracket, not ASCII '['. Every command prefix starts with it, and after the prefix
    /// is cut off the rest of the line is split on it. For example, a remainder of Door［Open gives
    /// the arguments Door and Open.
    /// </summary>
    public const char CommandSign = '［';
    /// <summary>
    /// Shows dialogue. OK sets Script and calls Start to show a line, and the start methods set
    /// OnNoWordShow to advance. Start sets onBreakToNext to advance as well.
    /// </summary>
    public BGWEffectTextScript1 aDALLETROEffectTextScript1;
    /// <summary>
    /// 允許跳過
    /// </summary>
    public bool AllowSkip;
    /// <summary>
    /// 強制跳過
    /// </summary>
    public bool Skip;
    /// <summary>
    /// Hidden in End. Nothing else here turns it back on.
    /// </summary>
    public GameObject AVGShower;
    /// <summary>
    /// 這是哪個物件呼叫的
    /// </summary>
    public GameObject callObject;
    /// <summary>
    /// True only once the current text has finished and spaceTimer has completed. A press advances
    /// only in that state, and PreeShower is visible only in that state.
    /// </summary>
    public bool FullOK;
    /// <summary>
    /// 現在執行到哪一行了
    /// </summary>
    public int Index;
    /// <summary>
    /// 是主角在說話 顯示變大的AVG
    /// </summary>
    public bool isBigAvg;
    /// <summary>
    /// 左邊的臉
    /// </summary>
    public Image LeftFace;
    /// <summary>
    /// 右邊的臉
    /// </summary>
    public Image RightFace;
    /// <summary>
    /// 對話檔的每行內容
    /// </summary>
    public string[] linez;
    /// <summary>
    /// 怎麼樣只有真的角色才會輪到呼叫他啦......目前是只拿來限制玩家操作用
    /// </summary>
    public PlayerControl NowPlayerControlTarget;
    /// <summary>
    /// 空影像
    /// </summary>
    public Sprite NullImage;
    /// <summary>
    /// Invoked on every End and never cleared here, unlike OnEndOnce.
    /// </summary>
    public Action OnEnd;
    /// <summary>
    /// 僅下一次進行劇情結束動作後執行
    /// </summary>
    public Action OnEndOnce;

    /// <summary>
    /// Shown through GameObjectController.CheckSetActive only while the text is over and FullOK is
    /// true.
    /// </summary>
    public GameObject PreeShower;
    /// <summary>
    /// Delay after a line finishes before a press can advance. Update refreshes it while text is
    /// still appearing and ticks it with timer.Delta afterwards.
    /// </summary>
    public CustumTimer spaceTimer;
    /// <summary>
    /// 會長的大便便檔案:-)
    /// </summary>
    public TextAsset Story;

    /// <summary>
    /// 禁止對話向下行前進
    /// </summary>
    private bool canNotOkToNext;
    /// <summary>
    /// Option slots. Choices beyond their count are not shown, and applyChoice indexes them with
    /// chooseNumber - 1.
    /// </summary>
    public ChooseBox[] showChoosez;
    public GameObject chooseParent;

    /// <summary>
    /// Animator state played on chooseButtonPanelAnimator each time an option line appears.
    /// </summary>
    private const string chooseButtonPanelShine = "chooseButtonShine";
    public Animator chooseButtonPanelAnimator;
    public Animator chooseUI;

    /// <summary>
    /// Async load started by the preload command, with activation held back. It is only activated
    /// by the scene command or the menu command, and only when the names match.
    /// </summary>
    private AsyncOperation loadScene;
    /// <summary>
    /// 預讀場景，當預讀完成時立即開啟場景。
    /// </summary>
    private string preloadSceneName;

    /// <summary>
    /// Key-to-text table for lines and options that start with '-'. It is filled by the language
    /// file command and cleared at each story start, so a story must load its file before its first
    /// '-' line.
    /// </summary>
    private EasyDictionary<string, string> languageDictionary = new EasyDictionary<string, string>();

    /// <summary>
    /// 語言簡稱轉語言設定檔完整名稱。
    /// </summary>
    private EasyDictionary<string, string> langSignToLanguage = new EasyDictionary<string, string>()
    {
        { "EN", "English" },
        { "ZH", "ChineseTraditional" }
    };

    /// <summary>
    /// 是否允許按下Esc鍵出現暫停選單並暫停遊戲(時間與邏輯)
    /// </summary>
    private bool allowESC = true;

    /// <summary>
    /// 執行過程中偵測按鍵
    /// </summary>
    private bool running;

    public GameObject leftFace;
    public GameObject rightFace;
    public GameObject talkBox;
    public GameObject talkBoxPool;
    /// <summary>
    /// Handed to the text shower in OnEnable. Its Delta also drives spaceTimer in Update.
    /// </summary>
    public TimeSystem timer;

    /// <summary>
    /// Ends the story without touching Index or linez.
    /// </summary>
    public void CallEnd()
    {
        End();
    }

    void Start()
    {
        // Dialogue UI and option panel start hidden until a story starts. onBreakToNext advances
        // exactly as a finished line would.
        SetAllChildWithoutChooseActive(false);
        chooseParent.SetActive(false);
        aDALLETROEffectTextScript1.aEffectTextShower.onBreakToNext = () =>
        {
            print("跳到下一行");
            AddIndexAndHandleOKOrEnd();
        };
    }

    /// <summary>
    /// Runs the line at Index. Prefixes are tested in order and the first match wins, so a prefix
    /// that begins another must be tested with care. Each branch either advances, waits on a
    /// callback or shows text. Any line that matches no command, that is not a '-' key and that is
    /// not empty is shown as dialogue.
    /// </summary>
    public void OK()
    {
        // Reached after End or the skip loop has pushed Index to or past the end, and after the
        // skipped-block scan ran off the end.
        if (Index >= linez.Length)
            return;

        string data = linez[Index];

        print(string.Format("AVG:第{0}行", Index + 1));

        // The rest of the line is a sprite name for ResourceLoader.GetSprite. The opposite side is
        // set to NullImage, so only one portrait shows at a time. SetNativeSize sizes the Image to
        // the new sprite.
        if (IsCheckInner(data, "［立繪［左［", 0))
        {
            string imgName = data.Substring("［立繪［左［".Length);
            print(imgName);
            RightFace.sprite = NullImage;
            LeftFace.sprite = ResourceLoader.GetSprite(imgName);
            LeftFace.SetNativeSize();
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［立繪［右［", 0))
        {
            string imgName = data.Substring("［立繪［左［".Length);
            print(imgName);
            LeftFace.sprite = NullImage;
            RightFace.sprite = ResourceLoader.GetSprite(imgName);
            RightFace.SetNativeSize();
            AddIndexAndHandleOKOrEnd();
            return;
        }
        // The player-specific forms share this prefix, so they are excluded here. Without that, a
        // player-0 line carrying key would add the item named 玩家0［key to the current target.
        if (IsCheckInner(data, "［獲得物品［", 0) && !IsCheckInner(data, "［獲得物品［玩家0［", 0) && !IsCheckInner(data, "［獲得物品［玩家1［", 0))
        {
            string itemName = data.Substring("［獲得物品［".Length);
            print(itemName);
            NowPlayerControlTarget.HasItems.Add(itemName);
            NowPlayerControlTarget.characterUI.refreshKeys();
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［獲得物品［玩家0［", 0))
        {
            string itemName = data.Substring("［獲得物品［玩家0［".Length);
            print(itemName);
            // PLAYERS[0] and PLAYERS[1] are used directly, so the player-specific forms work even
            // when NowPlayerControlTarget is null.
            PlayerControl.PLAYERS[0].HasItems.Add(itemName);
            PlayerControl.PLAYERS[0].characterUI.refreshKeys();
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［獲得物品［玩家1［", 0))
        {
            string itemName = data.Substring("［獲得物品［玩家1［".Length);
            print(itemName);
            PlayerControl.PLAYERS[1].HasItems.Add(itemName);
            PlayerControl.PLAYERS[1].characterUI.refreshKeys();
            AddIndexAndHandleOKOrEnd();
            return;
        }
        // Same split as the gain commands, with Remove instead of Add.
        if (IsCheckInner(data, "［失去物品［", 0) && !IsCheckInner(data, "［失去物品［玩家0［", 0) && !IsCheckInner(data, "［失去物品［玩家1［", 0))
        {
            string itemName = data.Substring("［失去物品［".Length);
            print(itemName);
            NowPlayerControlTarget.HasItems.Remove(itemName);
            NowPlayerControlTarget.characterUI.refreshKeys();
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［失去物品［玩家0［", 0))
        {
            string itemName = data.Substring("［失去物品［玩家0［".Length);
            print(itemName);
            PlayerControl.PLAYERS[0].HasItems.Remove(itemName);
            PlayerControl.PLAYERS[0].characterUI.refreshKeys();
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［失去物品［玩家1［", 0))
        {
            string itemName = data.Substring("［失去物品［玩家1［".Length);
            print(itemName);
            PlayerControl.PLAYERS[1].HasItems.Remove(itemName);
            PlayerControl.PLAYERS[1].characterUI.refreshKeys();
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［關閉［", 0))
        {
            var aSwitch = data.Substring("［關閉［".Length);
            print(aSwitch + "->關閉");

            // Creates or overwrites a named flag in GlobalDataBoolTable. The conditional command's
            // switch case reads it, and a name never set there counts as false.
            if (!DataCenter.GlobalDataBoolTable.ContainsKey(aSwitch))
            {
                DataCenter.GlobalDataBoolTable.Add(aSwitch, false);
            }
            else
            {
                DataCenter.GlobalDataBoolTable[aSwitch] = false;
            }
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［開啟［", 0))
        {
            var aSwitch = data.Substring("［開啟［".Length);
            print(aSwitch + "->開啟");
            if (!DataCenter.GlobalDataBoolTable.ContainsKey(aSwitch))
            {
                DataCenter.GlobalDataBoolTable.Add(aSwitch, true);
            }
            else
            {
                DataCenter.GlobalDataBoolTable[aSwitch] = true;
            }
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［進入場景", 0))
        {
            // The test uses the prefix without its trailing separator, but the cut includes it, so
            // the scene name must follow that separator.
            string scene = data.Substring("［進入場景［".Length);
            print(scene);
            if (loadScene == null)
            {
                SceneManager.LoadScene(scene);
            }
            else
            {
                // Unity's async load stops at progress 0.9 while allowSceneActivation is false, so
                // 0.9 means ready. A different name, or a preload not ready yet, falls back to a
                // normal LoadScene and drops the preload name.
                if (preloadSceneName == scene && loadScene.progress >= .9f)
                {
                    loadScene.allowSceneActivation = true;
                    preloadSceneName = "";
                    print("(使用預讀場景)");
                }
                else
                {
                    preloadSceneName = "";
                    SceneManager.LoadScene(scene);
                }
            }
            // LoadScene switches in a later frame, so the following lines still run in the current
            // scene within this same chain.
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［重載場景", 0))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［過場景後面向左", 0))
        {
            // Stored on GameManager for use after a scene change. Nothing moves on screen here.
            GameManager.aPlayerFaceTo = GameManager.PlayerFaceTo.Left;
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［過場景後面向右", 0))
        {
            GameManager.aPlayerFaceTo = GameManager.PlayerFaceTo.Right;
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［面向左", 0))
        {
            // Sets the current player's x local scale through tre: -1 here and 1 in the next
            // branch.
            tre.Set(GameManager.The.NowPlayer.transform);
            tre.xLocalScale = -1;
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［面向右", 0))
        {
            tre.Set(GameManager.The.NowPlayer.transform);
            tre.xLocalScale = 1;
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［呼叫程式［", 0))
        {
            string code = data.Substring("［呼叫程式［".Length);
            print(code);
            // First argument is an active object name for GameObject.Find, and the second is the
            // message sent to it. For example, Door［Open calls SendMessage("Open") on the object
            // named Door.
            string[] fromAndFunctionName = code.Split(CommandSign);
            GameObject.Find(fromAndFunctionName[0]).SendMessage
                (
                fromAndFunctionName[1]
                );
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［設定男任務目標文字［", 0))
        {
            string missionTarget = data.Substring("［設定男任務目標文字［".Length);
            print(missionTarget);
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［設定女任務目標文字［", 0))
        {
            string missionTarget = data.Substring("［設定女任務目標文字［".Length);
            print(missionTarget);
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［設定當下角色任務目標文字［", 0))
        {
            string missionTarget = data.Substring("［設定當下角色任務目標文字［".Length);
            print(missionTarget);
            AddIndexAndHandleOKOrEnd();
            return;
        }
        // With GameManager.The present, its ToSave is used. Otherwise a SaveSystem is built for
        // the current save block and Save and SaveScreen are called.
        if (IsCheckInner(data, "［遊戲存檔並截圖", 0))
        {
            if (GameManager.The)
            {
                GameManager.The.ToSave();
            }
            else
            {
                print("在GameFlowScene中存檔，截圖畫面是一片黑的請注意，並且沒有存檔提示。");
                SaveSystem aSaveSystem = new SaveSystem { SaveBlockIndex = GameManager.NowSaveBlockIndex };
                aSaveSystem.Save();
                aSaveSystem.SaveScreen();
            }
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［設定章節［", 0))
        {
            // int.Parse throws FormatException on a non-integer argument, which stops OK partway
            // through the line.
            int chapter = int.Parse(data.Substring("［設定章節［".Length));
            new SaveSystem { SaveBlockIndex = GameManager.NowSaveBlockIndex }.setChapter(chapter);
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［停止時間", 0))
        {
            // Sets GameTimer.The.Playing; the next branch turns it back on.
            GameTimer.The.Playing = false;
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［開始時間", 0))
        {
            GameTimer.The.Playing = true;
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［全角色回血全滿", 0))
        {
            // All players get HP.V set to HP.max. The next branch fills only the current target,
            // through Percent_01 = 1.
            PlayerControl.doForAllPlayers((player) => { player.HP.V = player.HP.max; });
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［當前角色回血全滿", 0))
        {
            NowPlayerControlTarget.HP.Percent_01 = 1;
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［變黑", 0))
        {
            float Speed;
            // A skip runs fades almost at once by passing speed 1000 instead of 1.
            if (Skip)
                Speed = 1000;
            else
                Speed = 1;
            print("變黑開始");
            // Set before the fade so nothing can advance during it. The callback clears it and
            // advances once.
            canNotOkToNext = true;
            SetAllChildWithoutChooseActive(false);
            GameSystem.active.fadeToBlack(() =>
            {
                print("變黑完成");
                canNotOkToNext = false;
                AddIndexAndHandleOKOrEnd();
            }, Speed);
            return;
        }
        if (IsCheckInner(data, "［還原", 0))
        {
            float Speed;
            if (Skip)
                Speed = 1000;
            else
                Speed = 1;
            print("還原開始");
            canNotOkToNext = true;
            SetAllChildWithoutChooseActive(false);
            GameSystem.active.fadeToClear(() =>
            {
                print("還原完成");
                canNotOkToNext = false;
                AddIndexAndHandleOKOrEnd();
            }, Speed);
            return;
        }
        // These three lines only call ViewManager.active.SwitchTo with the up, down or split
        // camera type.
        if (IsCheckInner(data, "［鏡頭玩家上", 0))
        {
            ViewManager.active.SwitchTo(ViewManager.ViewCameraType.up);
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［鏡頭玩家下", 0))
        {
            ViewManager.active.SwitchTo(ViewManager.ViewCameraType.down);
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［分割螢幕", 0))
        {
            ViewManager.active.SwitchTo(ViewManager.ViewCameraType.split);
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［允許跳過", 0))
        {
            print("允許跳過");
            AllowSkip = true;
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［禁止跳過", 0))
        {
            print("禁止跳過");
            AllowSkip = false;
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［播放［", 0))
        {
            // Arguments are the object name, the animation state name and a mode word. One mode
            // waits for the clip, one advances at once, and any other word logs and leaves the
            // story on this line.
            string[] words = data.Substring("［播放［".Length).Split(CommandSign);
            string p場景遊戲物件名稱 = words[0];
            string p動畫名 = words[1];
            string p完成或即刻 = words[2];
            GameObject target = GameObject.Find(p場景遊戲物件名稱);
            if (target == null)
            {
                print($"遊戲物件不存在");
                AddIndexAndHandleOKOrEnd();
                return;
            }
            Animator animator = target.GetComponent<Animator>();
            if (animator)
            {
                print("播放:" + p動畫名);
                // Plays on layer 0 from normalized time 0. Update(0) applies the change now, so
                // the state info read below already reports the new clip's length.
                animator.Play(p動畫名, 0, 0);
                animator.Update(0);
                if (p完成或即刻 == "完成")
                {
                    hideInputzAndDisableOk();
                    // Invoke finds the method by its name string, so renaming
                    // OkToNextAndOpenAllChildAndAddIndexAndHandleOKOrEnd breaks this silently. The
                    // wait lasts one clip length in seconds.
                    Invoke("OkToNextAndOpenAllChildAndAddIndexAndHandleOKOrEnd", animator.GetCurrentAnimatorStateInfo(0).length);
                }
                else if (p完成或即刻 == "即刻")
                {
                    AddIndexAndHandleOKOrEnd();
                }
                else
                {
                    print("<color=red>播放模式設定錯誤</color>");
                    return;
                }
            }
            else
            {
                print("<color=red>遊戲物件存在，但Animator元件不存在</color>");
                return;
            }
            return;
        }
        // The first argument selects the kind of test. The last argument sets the polarity: if it
        // is either of the two negative words, the block runs when the value is false. A block
        // that does not run is skipped up to its matching end line.
        if (IsCheckInner(data, "［如果［", 0)) // 如果[開關名稱][開or關]
        {
            string[] words = data.Substring("［如果［".Length).Split(CommandSign);
            string p類型 = words[0];
            // Used by the default case: a type word that matches no case is treated as an object
            // name, and it counts as true when an active object with that name exists.
            GameObject find = GameObject.Find(p類型);
            bool 檢查值是否需要符合 = !(words[words.Length-1] == "關閉：" || words[words.Length-1] == "不成立：");
            bool 使用該值;
            switch (p類型)
            {
                case "接電路小遊戲":
                    #region 如果延電路小遊戲
                    {
                        string p是否 = words[1];
                        switch (p是否)
                        {
                            case "打開":
                                // FindObjectOfType returns a UnityEngine.Object, and its implicit
                                // bool conversion is true only for a live object.
                                使用該值 = FindObjectOfType<SmallGame1_ConnectedCircuit>(); // 該類型的遊戲物件存在
                                break;
                            case "沒有打開":
                                使用該值 = !FindObjectOfType<SmallGame1_ConnectedCircuit>();  // 該類型的遊戲物件不存在
                                break;
                            case "成功":
                                // The minigame result is read from the float table and compared
                                // with a code from 1 to 4. A stored 2 makes only the failure
                                // option true. An unknown option word throws.
                                使用該值 = DataCenter.getOrAdd0FromFloatTable("SmallGame1_ConnectedCircuit.result") == 1;
                                break;
                            case "失敗":
                                使用該值 = DataCenter.getOrAdd0FromFloatTable("SmallGame1_ConnectedCircuit.result") == 2;
                                break;
                            case "受傷中斷":
                                使用該值 = DataCenter.getOrAdd0FromFloatTable("SmallGame1_ConnectedCircuit.result") == 3;
                                break;
                            case "玩家中斷":
                                使用該值 = DataCenter.getOrAdd0FromFloatTable("SmallGame1_ConnectedCircuit.result") == 4;
                                break;
                            default:
                                throw new System.Exception("錯誤的AVG接電路選項!");
                        }
                    }
                    break;
                #endregion
                case "分身":
                    // True when player 0 is in separate mode.
                    使用該值 = PlayerControl.PLAYERS[0].separateMode == PlayerControl.SeparateMode.separate;
                    break;
                case "開關":
                    // A flag never set counts as false, so an unset flag runs a negated block.
                    if (!DataCenter.GlobalDataBoolTable.ContainsKey(words[1]))
                    {
                        print($"找不到[{words[1]}]所以自動判定為false");
                        使用該值 = false;
                    }
                    else
                    {
                        使用該值 = DataCenter.GlobalDataBoolTable[words[1]];
                    }
                    break;
                case "數值":
                    #region 數值
                    {
                        // Compares words[1] with words[3], each a number or a float-table key. For
                        // example, hp［大於［3 is true when the stored hp value is above 3. An unknown
                        // operator throws after logging.
                        string p比較 = words[2];
                        switch (p比較)
                        {
                            case "等於":
                                使用該值 = GetValueOrDataValue(words[1]) == GetValueOrDataValue(words[3]);
                                break;
                            case "大於":
                                使用該值 = GetValueOrDataValue(words[1]) > GetValueOrDataValue(words[3]);
                                break;
                            case "小於":
                                使用該值 = GetValueOrDataValue(words[1]) < GetValueOrDataValue(words[3]);
                                break;
                            case "大於等於":
                                使用該值 = GetValueOrDataValue(words[1]) >= GetValueOrDataValue(words[3]);
                                break;
                            case "小於等於":
                                使用該值 = GetValueOrDataValue(words[1]) <= GetValueOrDataValue(words[3]);
                                break;
                            default:
                                print("錯誤的AVG判斷式!");
                                throw new System.Exception();
                        }
                    }
                    #endregion
                    break;
                case "遊戲物件":
                    // GameObject.Find only finds active objects, so an inactive object counts as
                    // false.
                    使用該值 = GameObject.Find(words[1]);
                    break;
                case "玩家1觸發":
                    // Compares the current target's PlayerIndex with 0 here and with 1 in the next
                    // case.
                    使用該值 = NowPlayerControlTarget.PlayerIndex == 0;
                    break;
                case "玩家2觸發":
                    使用該值 = NowPlayerControlTarget.PlayerIndex == 1;
                    break;
                case "選擇":
                    #region 選擇
                    {
                        // The stored choice is 0 until an option is picked, then the picked
                        // number. Compared with words[1], so 1［ selects the first option.
                        float value = DataCenter.getOrAdd0FromFloatTable(systemChooseText);
                        使用該值 = value == GetValueOrDataValue(words[1]);
                    }
                    break;
                    #endregion
                default:
                    使用該值 = find;
                    break;
            }

            // Runs the block when the value agrees with the polarity: true with a positive last
            // word, false with a negative one.
            if ((檢查值是否需要符合 && 使用該值) || ((!檢查值是否需要符合) && (!使用該值)))
            {
                if (檢查值是否需要符合)
                {
                    print(p類型 + "目前為打開，進行AVG");
                }
                else
                {
                    print(p類型 + "目前為關閉或不存在，進行AVG");
                }
                AddIndexAndHandleOKOrEnd();
            }
            else
            {
                print(p類型 + "跳過AVG");
                // The scan counts nesting: a nested conditional raises level and an end line
                // lowers it. For example, a failing A, then B, text, end, text, end, after goes 1,
                // 2, 1, 0, and execution resumes at after. End lines are tested first because they
                // also begin with the conditional prefix.
                bool NormalEnd = false;
                int level = 1;
                for (Index = Index + 1; Index < linez.Length; Index++)
                {
                    string aString = linez[Index];
                    if (IsCheckInner(aString, "［如果結束", 0))
                    {
                        level--;
                        if (level == 0)
                        {
                            NormalEnd = true;
                            AddIndexAndHandleOKOrEnd();
                            break;
                        }
                    }
                    else if (IsCheckInner(aString, "［如果", 0))
                    {
                        level++;
                    }
                }
                // With no matching end line, the scan leaves Index at linez.Length and the story
                // ends.
                if (!NormalEnd)
                    End();
            }
            return;
        }


        // An end line reached in normal flow does nothing.
        if (IsCheckInner(data, "［如果結束", 0))
        {
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［即時關閉［", 0))
        {
            string target = data.Substring("［即時關閉［".Length);
            // Acts on every object GameManager.BGWFindMany returns and logs how many there were.
            // The next branch is the same with SetActive(true).
            var found = GameManager.BGWFindMany(target);
            for (int i = 0; i < found.Count; i++)
                found[i].SetActive(false);
            print($"[{target}]關閉了{found.Count}個");
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［即時開啟［", 0))
        {
            string target = data.Substring("［即時開啟［".Length);
            var found = GameManager.BGWFindMany(target);
            for (int i = 0; i < found.Count; i++)
                found[i].SetActive(true);
            print($"[{target}]開啟了{found.Count}個");
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［結束此腳本", 0))
        {
            // Index is moved to the end before End, so any later advance or skip step finds the
            // script finished and runs nothing more.
            Index = linez.Length;
            End();
            return;
        }
        if (IsCheckInner(data, "［銷毀此物件", 0))
        {
            // Destroys the object that started the story, if one was assigned to callObject. The
            // story itself keeps running.
            if (callObject)
            {
                Destroy(callObject);
            }
            else
            {
                print("無法銷毀，因為叫用物件不存在。");
            }
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［數值［", 0))
        {
            // Arguments are the key, the operation and the operand, which is a number or another
            // key. A missing key is created at 0 first. For example, gold at 10 with an add of 5
            // becomes 15. Float division by 0 gives infinity, and an unknown operation leaves the
            // value as it is.
            string[] words = data.Substring("［數值［".Length).Split(CommandSign);
            string key = words[0];
            if (!DataCenter.GlobalDataFloatTable.ContainsKey(key))
            {
                DataCenter.GlobalDataFloatTable.Add(key, 0);
            }
            string type = words[1];
            float value = GetValueOrDataValue(words[2]);
            switch (type)
            {
                case "加":
                    DataCenter.GlobalDataFloatTable[key] += value;
                    break;
                case "減":
                    DataCenter.GlobalDataFloatTable[key] -= value;
                    break;
                case "乘":
                    DataCenter.GlobalDataFloatTable[key] *= value;
                    break;
                case "除":
                    DataCenter.GlobalDataFloatTable[key] /= value;
                    break;
                case "設定":
                    DataCenter.GlobalDataFloatTable[key] = value;
                    break;
                default:
                    break;
            }
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［中止所有對話", 0))
        {
            // Calls End on both AVG instances held by ManyAvgManager, then still advances this
            // one.
            ManyAvgManager.active.GetAVG(0).End();
            ManyAvgManager.active.GetAVG(1).End();
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［強制大對話", 0))
        {
            ManyAvgManager.active.GetAVG(0).End();
            ManyAvgManager.active.GetAVG(1).End();
            // Also takes control away from every player after stopping both AVG instances.
            PlayerControl.doForAllPlayers((p) => { p.Controllable = false; });
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［設定座標［", 0))
        {
            // Moves the first named object to the second's position. If the mover has
            // PlayerControl, its In is set to the SmallScene found above the destination. The X
            // and Y variants copy one axis through tre.
            var words = data.Substring("［設定座標［".Length).Split(CommandSign);
            var pPlayer = GameObject.Find(words[0]);
            var pDestination = GameObject.Find(words[1]);
            pPlayer.transform.position = pDestination.transform.position;
            var playerControl = pPlayer.GetComponent<PlayerControl>();
            if (playerControl)
            {
                playerControl.In = pDestination.GetComponentInParent<SmallScene>();
            }
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［設定座標X［", 0))
        {
            var words = data.Substring("［設定座標X［".Length).Split(CommandSign);
            var pPlayer = GameObject.Find(words[0]);
            var pDestination = GameObject.Find(words[1]);
            tre.Set(pPlayer.transform);
            tre.xPos = pDestination.transform.position.x;
            var playerControl = pPlayer.GetComponent<PlayerControl>();
            if (playerControl)
            {
                playerControl.In = pDestination.GetComponentInParent<SmallScene>();
            }
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［設定座標Y［", 0))
        {
            var words = data.Substring("［設定座標Y［".Length).Split(CommandSign);
            var pPlayer = GameObject.Find(words[0]);
            var pDestination = GameObject.Find(words[1]);
            tre.Set(pPlayer.transform);
            tre.yPos = pDestination.transform.position.y;
            var playerControl = pPlayer.GetComponent<PlayerControl>();
            if (playerControl)
            {
                playerControl.In = pDestination.GetComponentInParent<SmallScene>();
            }
            AddIndexAndHandleOKOrEnd();
            return;
        }


        if (IsCheckInner(data, "［啟動並設定玩家開始小遊戲1［", 0))
        {
            // End sets the current target controllable and only then runs OnEndOnce, so this keeps
            // the player locked in the minigame after the story ends.
            OnEndOnce += () => { NowPlayerControlTarget.Controllable = false; };
            GameManager.BGWFind(data.Substring("［啟動並設定玩家開始小遊戲1［".Length).Split(CommandSign)[0])
                .GetComponent<SmallGame1_ConnectedCircuit>()
                .Play(NowPlayerControlTarget);
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［跳轉到［", 0))
        {
            bool find = false;
            string aIndexName = data.Substring("［跳轉到［".Length);
            // Exact match on a label line; the first match wins. Index is set to the label and
            // advanced, so execution resumes on the line after it. For example, a jump to A runs
            // the line after the A label. A missing label just continues with the next line.
            for (int i = 0; i < linez.Length; i++)
            {
                if (linez[i] == "［標記［" + aIndexName)
                {
                    Index = i;
                    AddIndexAndHandleOKOrEnd();
                    find = true;
                    break;
                }
            }
            if (!find)
            {
                Debug.Log($"找不到標記[{aIndexName}]，繼續執行下一行");
                AddIndexAndHandleOKOrEnd();
                return;
            }
            return;
        }
        // Label and comment lines do nothing but advance. Comment lines are also printed.
        if (IsCheckInner(data, "［標記［", 0))
        {
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［註解＃", 0))
        {
            print(data);
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［補滿備彈", 0))
        {
            // Calls SetReserveClipMax on the current target's clipManager.
            NowPlayerControlTarget.clipManager.SetReserveClipMax();
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［重給定攝影機［", 0))
        {
            // Gives the camera on the named object to ViewManager.active.SwitchToCustum.
            var pCamera = GameObject.Find(data.Substring("［重給定攝影機［".Length)).GetComponent<Camera>();
            ViewManager.active.SwitchToCustum(pCamera);
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［標記進入新遊戲選單", 0))
        {
            // Sets GameFlow.state to chooseToNewGame.
            GameFlow.state = GameFlow.State.chooseToNewGame;
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［等待(秒)［", 0))
        {
            hideInputzAndDisableOk();
            // The delay is a number of seconds or a float-table key. Input and UI stay hidden
            // until the Invoke resumes the chain.
            float time = GetValueOrDataValue(data.Substring("［等待(秒)［".Length));
            Invoke("OkToNextAndOpenAllChildAndAddIndexAndHandleOKOrEnd", time);
            return;
        }
        if (IsCheckInner(data, "［預讀場景［", 0))
        {
            var pSceneName = data.Substring("［預讀場景［".Length);
            print("開始預讀:" + pSceneName);
            preloadSceneName = pSceneName;
            // The load starts now, but activation is held back until a scene command or the menu
            // command with the same name lets it through.
            loadScene = SceneManager.LoadSceneAsync(preloadSceneName);
            loadScene.allowSceneActivation = false;
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［等待狗狗到定點［", 0))
        {
            var pTargetName = data.Substring("［等待狗狗到定點［".Length);
            var target = GameObject.Find(pTargetName);
            // With no Lucy.active, each dog command logs and advances, so scripts still run
            // without a dog.
            if (!Lucy.active)
            {
                print("<color=red>沒狗</color>");
                AddIndexAndHandleOKOrEnd();
                return;
            }
            Lucy.active.Target = target;
            Lucy.active.mode = Lucy.Mode.target;
            print($"等待狗狗開始到:{pTargetName}");
            // Blocks advancing and player control until Lucy reports arrival. Her one-shot
            // callback stops her, returns control and advances.
            canNotOkToNext = true;
            SetAllChildWithoutChooseActive(false);
            GameSystem.active.controlA(false);
            Lucy.active.onMoveToTargetOnce = () =>
            {
                print("狗到了");
                Lucy.active.mode = Lucy.Mode.stop;
                GameSystem.active.controlA(true);
                canNotOkToNext = false;
                AddIndexAndHandleOKOrEnd();
            };
            return;
        }
        if (IsCheckInner(data, "［設定狗狗面向左", 0))
        {
            if (!Lucy.active)
            {
                print("<color=red>沒狗</color>");
                AddIndexAndHandleOKOrEnd();
                return;
            }
            print("設定狗狗面向左");
            // Calls Lucy.active.faceTo with -1 here and 1 in the next branch.
            Lucy.active.faceTo(-1);
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［設定狗狗面向右", 0))
        {
            if (!Lucy.active)
            {
                print("<color=red>沒狗</color>");
                AddIndexAndHandleOKOrEnd();
                return;
            }
            print("設定狗狗面向右");
            Lucy.active.faceTo(1);
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［狗狗跟隨玩家", 0))
        {
            if (!Lucy.active)
            {
                print("<color=red>沒狗</color>");
                AddIndexAndHandleOKOrEnd();
                return;
            }
            print("狗狗跟隨玩家");
            // Puts Lucy in follow mode and advances.
            Lucy.active.mode = Lucy.Mode.follow;
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［選項［", 0))
        {
            print("出現選項");
            chooseButtonPanelAnimator.enabled = true;
            iniChoosez();
            chooseState = true;
            chooseParent.SetActive(true);
            chooseUI.Play("LR-shine");
            // A remainder of - plus text in words[2] is a language key. words[3] holds the
            // options, split on the full-width bar; any option that starts with - is also a key.
            var words = data.Split(CommandSign); // ["選項","LR-shine","對話","選項文字中間用｜分隔"]
            var aTalk = words[2];
            if (IsCheckInner(aTalk, "-", 0))
            {
                aTalk = languageDictionary[aTalk.Substring(1)];
            }
            aDALLETROEffectTextScript1.Script = aTalk;
            aDALLETROEffectTextScript1.Start();

            string[] choiceTexts = words[3].Split('｜');

            // Only logs; the loop below limits itself to the slots there are.
            if (choiceTexts.Length > showChoosez.Length)
                print("過多選項無法正確完整顯示");
            else if (choiceTexts.Length <= showChoosez.Length)
                print("fit");

            //隱藏所有選項
            for (int i = 0; i < showChoosez.Length; i++)
            {
                showChoosez[i].text.text = "";
                showChoosez[i].text.enabled = false;
            }
            //設置選項
            int loopLength = Mathf.Min(choiceTexts.Length, showChoosez.Length);
            for (int i = 0; i < loopLength; i++)
            {
                Text text = showChoosez[i].text;
                string current = choiceTexts[i];
                if (IsCheckInner(choiceTexts[i], "-", 0))
                {
                    text.text = languageDictionary[current.Substring(1)];
                }
                else
                {
                    text.text = current;
                }
                text.enabled = true;
            }

            // Resetting the stored choice to 0 keeps Update from advancing until applyChoice
            // writes a choice. This branch deliberately does not advance.
            DataCenter.GlobalDataFloatTable[systemChooseText] = 0;
            chooseButtonPanelAnimator.enabled = true;
            chooseButtonPanelAnimator.Play(chooseButtonPanelShine);
            return;
        }
        if (IsCheckInner(data, "［設定動畫狀態機［", 0))
        {
            var words = data.Substring("［設定動畫狀態機［".Length).Split(CommandSign);
            GameObject target = GameObject.Find(words[0]);
            if (target == null)
            {
                print($"遊戲物件不存在");
                AddIndexAndHandleOKOrEnd();
                return;
            }
            Animator animator = target.GetComponent<Animator>();
            // A trigger has no value argument. Float and integer take a number or a key, and the
            // integer cast truncates, so 2.7 becomes 2. Bool is true only for the open word, and
            // an unknown type sets nothing.
            string 型別 = words[1];
            string 名稱 = words[2];
            if (型別 == "觸發")
            {
                animator.SetTrigger(名稱);
            }
            else
            {
                string 值 = words[3];
                switch (型別)
                {
                    case "浮點數":
                        animator.SetFloat(名稱, GetValueOrDataValue(值));
                        break;
                    case "整數":
                        animator.SetInteger(名稱, (int)GetValueOrDataValue(值));
                        break;
                    case "布林":
                        animator.SetBool(名稱, 值 == "打開");
                        break;
                    default:
                        break;
                }
            }
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［等待動畫狀態［", 0))
        {
            var words = data.Substring("［等待動畫狀態［".Length).Split(CommandSign);
            GameObject target = GameObject.Find(words[0]);
            string stateName = words[1];
            if (target == null)
            {
                print($"遊戲物件不存在");
                AddIndexAndHandleOKOrEnd();
                return;
            }
            GameSystem.active.controlA(false);
            Animator animator = target.GetComponent<Animator>();
            // waitState polls every frame, and only its callback clears the block and advances.
            canNotOkToNext = true;
            SetAllChildWithoutChooseActive(false);
            StartCoroutine(waitState(
                animator, 
                stateName, 
                () =>
                {
                    GameSystem.active.controlA(true);
                    canNotOkToNext = false;
                    AddIndexAndHandleOKOrEnd();
                }
            ));
            return;
        }
        if (IsCheckInner(data, "［執行流程語言［", 0))
        {
            var pPath = data.Substring("［執行流程語言［".Length);
            print("flow:" + pPath);
            // Hands the path to flow.StartFlow and continues at once, without waiting on it.
            flow.StartFlow(pPath);
            AddIndexAndHandleOKOrEnd();
            return;
        }
        // Turns press detection on or off. With it off, only skip, callbacks and the chain move
        // the story. A bad argument logs and still advances.
        if (IsCheckInner(data, "［AVG執行按鍵檢查［", 0))
        {
            var pPath = data.Substring("［AVG執行按鍵檢查［".Length);
            switch (pPath)
            {
                case "是":
                    running = true;
                    break;
                case "否":
                    running = false;
                    break;
                default:
                    print("<color=red>參數錯誤!</color>");
                    break;
            }
            AddIndexAndHandleOKOrEnd();
            return;
        }
        // Controls whether a press during typing shows the whole line at once, instead of doing
        // nothing.
        if (IsCheckInner(data, "［允許AVG按下按鍵出現全部文字［", 0))
        {
            var pPath = data.Substring("［允許AVG按下按鍵出現全部文字［".Length);
            switch (pPath)
            {
                case "是":
                    allowShowAllWorld = true;
                    break;
                case "否":
                    allowShowAllWorld = false;
                    break;
                default:
                    print("<color=red>參數錯誤!</color>");
                    break;
            }
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［返回主選單並顯示贊助", 0))
        {
            StartMenu.openOnceSupportUs = true;
            // The name test comes first, so loadScene is only read when a menu preload was
            // started. Otherwise scene.Go is used.
            if (preloadSceneName == "menu" && loadScene.progress >= .9f)
            {
                loadScene.allowSceneActivation = true;
                preloadSceneName = "";
            }
            else
            {
                scene.Go("menu");
            }
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［關掉聲音［", 0))
        {
            var words = data.Substring("［關掉聲音［".Length).Split(CommandSign);
            GameObject target = GameObject.Find(words[0]);
            var waitOption = words[1];
            if (target == null)
            {
                print($"遊戲物件不存在");
                AddIndexAndHandleOKOrEnd();
                return;
            }
            // downAudioSourceVolume lowers volume by one unit per second, so the wait equals the
            // largest starting volume. Volumes of 0.6 and 1 give a 1 second wait.
            float time = 0;
            foreach (var aAudioSource in target.GetComponentsInChildren<AudioSource>())
            {
                if (aAudioSource.volume > time)
                {
                    time = aAudioSource.volume;
                }
                StartCoroutine(downAudioSourceVolume(aAudioSource));
            }
            if (waitOption == "並等待")
            {
                hideInputzAndDisableOk();
                Invoke("OkToNextAndOpenAllChildAndAddIndexAndHandleOKOrEnd", time);
            }
            else
            {
                AddIndexAndHandleOKOrEnd();
            }
            return;
        }
        if (IsCheckInner(data, "［設定背景音樂［", 0))
        {
            string BGMName = data.Substring("［設定背景音樂［".Length);
            BGM_Manager.active.snapPlay(BGMName, BGM_Manager.Channel.BGM);
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［漸漸關掉背景音樂", 0))
        {
            // The seconds argument is parsed culture-invariant and passed as the rate 1 / seconds,
            // so 2 seconds gives 0.5.
            float pTime = float.Parse(data.Substring("［漸漸關掉背景音樂［".Length), System.Globalization.CultureInfo.InvariantCulture);
            BGM_Manager.active.volumeDownNowBGM(null, 1 / pTime);
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［等待背景音樂漸變", 0))
        {
            print("開始等待");
            hideInputzAndDisableOk();
            // The one-shot callback from BGM_Manager resumes the chain once the current volume
            // change is over.
            BGM_Manager.active.onVolumeChangingOverOnce = () =>
            {
                print("結束等待");
                OkToNextAndOpenAllChildAndAddIndexAndHandleOKOrEnd();
            };
            return;
        }
        if (IsCheckInner(data, "［漸漸打開背景音樂", 0))
        {
            var words = data.Substring("［漸漸打開背景音樂［".Length).Split(CommandSign);
            string BGMName = words[0];
            // Name and seconds, with the same 1 / seconds rate as the fade-out.
            float pTime = float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture);
            BGM_Manager.active.volumeUpNowBGM(null, BGMName, 1 / pTime);
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［漸漸關掉後再設定背景音樂［", 0))
        {
            var words = data.Substring("［漸漸關掉後再設定背景音樂［".Length).Split(CommandSign);
            string BGMName = words[0];
            float pTime = float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture);
            BGM_Manager.active.volumeDownAndChangeBGM(BGMName, BGM_Manager.Channel.BGM, 1 / pTime);
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［設定背景音樂不Loop", 0))
        {
            BGM_Manager.active.setLoop(false);
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［設定背景音量與背景最大音量［", 0))
        {
            // Only the first argument is used.
            float value = float.Parse(data.Substring("［設定背景音量與背景最大音量［".Length).Split(CommandSign)[0], System.Globalization.CultureInfo.InvariantCulture);
            BGM_Manager.active.setVolumeAndMaxVlome(value);
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［同時漸變切換背景音樂［", 0))
        {
            var words = data.Substring("［同時漸變切換背景音樂［".Length).Split(CommandSign);
            string ChangeTo = words[0];
            // The speed is passed as written, unlike the fade commands above, which pass 1 /
            // seconds.
            float changeSpeed = float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture);
            BGM_Manager.active.fadeBGM_change(ChangeTo, changeSpeed);
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［顯示廣告並等待結束", 0))
        {
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［存檔至雲端及本地", 0))
        {
            // Copies the ep value from the float table through DataSaver.SaveFloat, creating it
            // through getOrAdd0FromFloatTable when missing.
            DataSaver.SaveFloat("ep", DataCenter.getOrAdd0FromFloatTable("ep"));
            AddIndexAndHandleOKOrEnd();
            return;
        }

        if (IsCheckInner(data, "［顯示操作介面", 0))
        {
            // Shows the move buttons again in the middle of a story; End shows them anyway.
            GameSystem.active.setMoveButtonVisible(true);
            AddIndexAndHandleOKOrEnd();
            return;
        }

        if (IsCheckInner(data, "［設定Animator元件［", 0))
        {
            var words = data.Substring("［設定Animator元件［".Length).Split(CommandSign);
            var pGameObjectName = words[0];
            var pTrueFalseText = words[1];
            var target = GameObject.Find(pGameObjectName);
            if (target)
            {
                Animator animator = target.GetComponent<Animator>();
                if (animator)
                {
                    // Enabled only for the enable word; any other word disables. A missing object
                    // or Animator logs and skips.
                    animator.enabled = (pTrueFalseText == "啟用");
                }
                else
                {
                    print(data + "，抓不到Animator而無法執行，所以跳過。");
                }
            }
            else
            {
                print(data + "，抓不到GameObject而無法執行，所以跳過。");
            }
            AddIndexAndHandleOKOrEnd();
            return;
        }

        if (IsCheckInner(data, "［設定玩家［疲勞", 0))
        {
            // Sets Player.active.state to pant here and to normal in the next branch.
            Player.active.state = Player.State.pant;
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［設定玩家［一般", 0))
        {
            Player.active.state = Player.State.normal;
            AddIndexAndHandleOKOrEnd();
            return;
        }

        if (IsCheckInner(data, "［嘗試開啟特效［紅色板分離", 0))
        {
            // Calls maybeShowColorEffect on PostEffectManager.active.
            PostEffectManager.active.maybeShowColorEffect();
            AddIndexAndHandleOKOrEnd();
            return;
        }

        if (IsCheckInner(data, "［根據語系讀取語言檔［", 0))
        {
            string 檔名 = data.Substring("［根據語系讀取語言檔［".Length);
            string 完整路徑 = "lang-file/" + 檔名;
            print("讀取:" + 完整路徑);
            // Rows are split on '\n' after removing '\r'. Each row is split into at most three
            // cells, so the text may contain more brackets. For example, EN［hello［Hi［there stores
            // hello as Hi［there when NowLanguage is English.
            string[] langLines = ResourceLoader.GetText(完整路徑).text.Replace("\r", "").Split('\n');
            char[] seps = { '［' };
            for (int i = 0; i < langLines.Length; i++)
            {
                string[] cells = langLines[i].Split(seps, 3);
                if (cells.Length >= 3)
                {
                    string cell0LangSign = cells[0];
                    // Rows with fewer than three cells are ignored. An unknown sign logs the
                    // script's Index, not the file row.
                    if (langSignToLanguage.ContainsKey(cell0LangSign))
                    {
                        if (langSignToLanguage[cell0LangSign] == LanguageSystem.NowLanguage)
                        {
                            languageDictionary.Add(cells[1], cells[2]);
                        }
                    }
                    else
                    {
                        print($"<color=\"red\">不存在的語言 行數:{Index}</color>");
                    }
                }
            }
            AddIndexAndHandleOKOrEnd();
            return;
        }

        if (IsCheckInner(data, "［允許使用ESC選單", 0))
        {
            // Only sets allowESC, which End applies to the pause menu; the next branch clears it.
            allowESC = true;
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［禁止使用ESC選單", 0))
        {
            allowESC = false;
            AddIndexAndHandleOKOrEnd();
            return;
        }

        if (IsCheckInner(data, "-", 0))
        {
            // A line that starts with '-' is dialogue taken from the language table. Like plain
            // text, it waits instead of advancing.
            string key = data.Substring("-".Length);
            string value = languageDictionary[key];
            print("lang-Script::" + value);
            aDALLETROEffectTextScript1.Script = value;
            SetAllChildWithoutChooseActive(true);
            aDALLETROEffectTextScript1.Start();
            return;
        }

        if (IsCheckInner(data, "［禁用Player", 0))
        {
            // Turns the Player component off when one exists; the next branch turns it back on.
            if (Player.active)
                Player.active.enabled = false;
            AddIndexAndHandleOKOrEnd();
            return;
        }
        if (IsCheckInner(data, "［啟用Player", 0))
        {
            if (Player.active)
                Player.active.enabled = true;
            AddIndexAndHandleOKOrEnd();
            return;
        }


        // Tested after all commands. An empty line, including the one left after a trailing
        // newline, hides the dialogue UI and moves on.
        if (data == "")
        {
            SetAllChildWithoutChooseActive(false);
            AddIndexAndHandleOKOrEnd();
            return;
        }

        // Any other line is dialogue. It advances later through a press, OnNoWordShow or
        // onBreakToNext.
        print("Script::" + linez[Index]);
        aDALLETROEffectTextScript1.Script = linez[Index];
        SetAllChildWithoutChooseActive(true);
        aDALLETROEffectTextScript1.Start();
    }

    private IEnumerator downAudioSourceVolume(AudioSource audioSource)
    {
        // Loses one volume unit per second of frame time and stops once the volume is 0 or less.
        while (audioSource.volume > 0)
        {
            audioSource.volume -= Time.deltaTime;
            yield return null;
        }
    }

    private IEnumerator waitState(Animator animator, string waitState, Action onOver)
    {
        // Checks the current state on layer 0 once per frame. If the state is never reached, the
        // story stays blocked.
        while (!animator.GetCurrentAnimatorStateInfo(0).IsName(waitState))
        {
            yield return null;
        }
        onOver();
    }



    [Obsolete("PlayerControl在本遊戲未支援")]
    /// <summary>
    /// 啟動對話系統
    /// </summary>
    /// <param name="story">對話檔案</param>
    public void StartStoryWithPlayer(PlayerControl pc, TextAsset story)
    {
        // Clears the language table and hides the option panel and move buttons. When isBigAvg is
        // set and the player is not separate, all players lose control. Unlike
        // StartStoryWithPlayers, this start keeps the given PlayerControl as the target and does
        // not set running.
        languageDictionary.Clear();
        //選項不可視
        chooseParent.SetActive(false);
        //隱藏移動按鈕
        GameSystem.active.setMoveButtonVisible(false);
        pc.usingAvgSystem = this;
        if (isBigAvg && !pc.IsSeparate)
        {
            PlayerControl.doForAllPlayers((p) => { p.Controllable = false; });
        }
        NowPlayerControlTarget = pc;
        Story = story;
        this.gameObject.SetActive(true);
        AllowSkip = false;
        Skip = false;
        NowPlayerControlTarget.Controllable = false;
        aDALLETROEffectTextScript1.OnNoWordShow = () =>
        {
            AddIndexAndHandleOKOrEnd();
        };

        print("開始故事::" + Story.name);
        LeftFace.sprite = RightFace.sprite = NullImage;
        string aRAllText = exString.Kill(Story.text, "\r");

        // Index 0 and OK run the first line inside this call, so leading command lines execute
        // before the method returns.
        linez = aRAllText.Split('\n');
        Index = 0;
        OK();
    }

    /// <summary>
    /// 啟動對話系統
    /// </summary>
    /// <param name="story">對話檔案</param>
    public void StartStoryWithPlayers(TextAsset story)
    {
        // A fresh table for each story, so language files must be loaded again each time.
        languageDictionary.Clear();
        running = true;
        SetAllChildWithoutChooseActive(true);
        chooseParent.SetActive(false);

        if (GameSystem.active)
        {
            //隱藏移動按鈕
            GameSystem.active.setMoveButtonVisible(false);

            GameSystem.active.setAShine(false);

            // ESC pausing stays off for the whole story; End restores it from allowESC.
            if (GameSystem.active.pauseMenu)
                GameSystem.active.pauseMenu.canESC_Pause = false;
        }

        this.gameObject.SetActive(true);
        // Commands that need NowPlayerControlTarget need the other start method.
        NowPlayerControlTarget = null;
        AllowSkip = false;
        Skip = false;
        if (Player.active)
        {
            Player.active.triggedAVG = true;
            Player.active.controllable = false;
        }
        Story = story;


        // When the text component reports no word to show, the story advances.
        aDALLETROEffectTextScript1.OnNoWordShow = () =>
        {
            AddIndexAndHandleOKOrEnd();
        };

        print("開始故事::" + Story.name);
        LeftFace.sprite = RightFace.sprite = NullImage;
        string aRAllText = exString.Kill(exString.Kill(Story.text, "\r"), "\t");

        // The same as the other start: the first lines run right away through OK.
        linez = aRAllText.Split('\n');
        Index = 0;
        OK();
    }

    private void hideInputzAndDisableOk()
    {
        // Paired with the next method: it blocks advancing and hides the dialogue until a timed or
        // callback resume.
        GameSystem.active?.controlA(false);
        canNotOkToNext = true;
        SetAllChildWithoutChooseActive(false);
    }

    private void OkToNextAndOpenAllChildAndAddIndexAndHandleOKOrEnd()
    {
        // The flag is cleared before advancing, because AddIndexAndHandleOKOrEnd returns early
        // while it is set. Invoke calls this by name, and the BGM wait callback calls it too.
        GameSystem.active?.controlA(true);
        canNotOkToNext = false;
        SetAllChildWithoutChooseActive(true);
        AddIndexAndHandleOKOrEnd();
    }

    /// <summary>
    /// 增加行號若沒到最底則執行OK函式
    /// </summary>
    private void AddIndexAndHandleOKOrEnd()
    {
        // While a wait is pending, Index stays put and the waiting command's own callback advances
        // once.
        if (canNotOkToNext)
            return;

        // Every command branch of OK ends here, and this calls OK again for the next line. A run
        // of command lines therefore executes in one synchronous chain until a text line, a wait
        // or the end of the file stops it. Only the step onto the end ends the story: a fade or
        // wait that finishes after a skip has already ended the story moves Index past the end
        // and ends nothing again.
        Index += 1;
        if (Index < linez.Length)
            OK();
        else if (Index == linez.Length)
            End();
    }
    /// <summary>
    /// 對話結束
    /// </summary>
    private void End()
    {
        // Player control and move buttons come back first, then the pause menu's ESC setting from
        // allowESC.
        running = false;
        if (Player.active)
            Player.active.controllable = true;
        if (GameSystem.active)
        {
            GameSystem.active.setMoveButtonVisible(true);
            if (GameSystem.active.pauseMenu)
                GameSystem.active.pauseMenu.canESC_Pause = allowESC;
        }
        callObject = null;
        if (NowPlayerControlTarget)
        {
            NowPlayerControlTarget.usingAvgSystem = null;
            NowPlayerControlTarget.Controllable = true;
        }

        // For the obsolete start, all players are restored only when the target is not separate.
        // For StartStoryWithPlayers, isBigAvg alone decides.
        if (NowPlayerControlTarget)
        {
            if (isBigAvg && !NowPlayerControlTarget.IsSeparate)
            {
                PlayerControl.PLAYERS.ForEach((p) => { p.Controllable = true; });
            }
        }
        else if (isBigAvg)
        {
            PlayerControl.PLAYERS.ForEach((p) => { p.Controllable = true; });
        }
        AVGShower.SetActive(false);
        // OnEnd fires every time. OnEndOnce is called and then cleared, so a handler added during
        // a story runs only at that story's end.
        OnEnd?.Invoke();
        if (OnEndOnce != null)
        {
            OnEndOnce();
            OnEndOnce = null;
        }
        // Disabling the object stops Update, so no press or skip is read until the next start
        // enables it.
        this.gameObject.SetActive(false);
        print("故事腳本結束。");
    }

    private float GetValueOrDataValue(string keyOrValue)
    {
        // Parses culture-invariant and allows thousands separators, so 1,000 gives 1000. Anything
        // that does not parse is read as a key in GlobalDataFloatTable.
        if (float.TryParse(keyOrValue, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out float result))
        {
            return result;
        }
        else
        {
            return DataCenter.GlobalDataFloatTable[keyOrValue];
        }
    }

    public static bool IsCheckInner(string Data, string Text, int Index)
    {
        // Prefix test through SubStringInLength at position Index, which shadows the field; every
        // call here passes 0.
        if (Data.SubStringInLength(Index, Text.Length) == Text)
            return true;
        return false;
    }

    private void OnEnable()
    {
        // Runs on every enable, and each start enables the object, so the text shower always uses
        // this timer.
        aDALLETROEffectTextScript1.aEffectTextShower.timer = timer;
    }

    private void OnDisable()
    {
    }

    void SetAllChildWithoutChooseActive(bool setActive)
    {
        // Dialogue parts only; the option panel is shown and hidden separately through
        // chooseParent.
        leftFace.SetActive(setActive);
        rightFace.SetActive(setActive);
        talkBox.SetActive(setActive);
        talkBoxPool.SetActive(setActive);
    }

    // Update is called once per frame
    void Update()
    {
        if (PreeShower)
            GameObjectController.CheckSetActive(PreeShower, aDALLETROEffectTextScript1.aEffectTextShower.Over && FullOK);

        // Left selects option 1 and right selects option 2.
        if (chooseState)
        {
            if (Player.active.aPlayerControlInput.IsLeftMove)
            {
                chooseByKeyboard(1);
            }
            if (Player.active.aPlayerControlInput.IsRightMove)
            {
                chooseByKeyboard(2);
            }
        }


        if (aDALLETROEffectTextScript1.aEffectTextShower.Over)
        {
            // spaceTimer runs only after a line has finished typing and restarts while text
            // appears, so FullOK lags each finished line by the timer's length.
            spaceTimer.update(timer.Delta);
            if (spaceTimer.completed)
            {
                FullOK = true;
            }
            else
            {
                FullOK = false;
            }
        }
        else
        {
            FullOK = false;
            spaceTimer.refresh();
        }

        bool isPressed = false;
        // Needs Player.active, running and a survey button press in this frame.
        if (Player.active && running && Input.GetButtonDown(Player.active.aPlayerControlInput.Survey))
            isPressed = true;

        if (isPressed)
        {
            bool can = false;
            // During a choice, a press only counts once applyChoice has stored a number above 0.
            // It then hides the panel and choose pad and ends choice mode.
            if (!chooseState)
            {
                can = true;
            }
            else if (DataCenter.GlobalDataFloatTable[systemChooseText] > 0)
            {
                can = true;
                chooseParent.SetActive(false);
                GameSystem.active.choosePad.SetActive(false);
                chooseState = false;
                GameSystem.active.setAShine(false);
            }

            if (can)
            {
                // The first press completes typing when allowShowAllWorld is set, and a later
                // press after spaceTimer advances.
                if (aDALLETROEffectTextScript1.aEffectTextShower.Over && FullOK)
                {
                    AddIndexAndHandleOKOrEnd();
                }
                else
                {
                    if (allowShowAllWorld)
                        aDALLETROEffectTextScript1.aEffectTextShower.ShowAllText();
                }
            }
        }
        // The press that advanced this frame is excluded, so the same key does not also start a
        // skip.
        if (AllowSkip && Player.active && Player.active.aPlayerControlInput.AnyKeyDown)
        {
            if (!isPressed)
            {
                print("Skip AVG");
                Skip = true;
                // Runs every remaining line with Skip set. Commands that advance on their own also
                // move Index inside OK, so this loop and the recursive chain together reach the
                // end. Fades read Skip and use speed 1000. A line that already ended the story in
                // OK (the chain past the last line, or the end command) leaves Index past the end,
                // so End runs here only when the loop stopped on the end itself.
                while (Index < linez.Length)
                {
                    OK();
                    Index++;
                }
                Skip = false;
                if (Index == linez.Length)
                    End();
            }
        }
    }
    public void choose(int chooseNumber)
    {
        // UI entry point; it applies only while the left mouse button is held.
        if (!Input.GetMouseButton(0))
            return;

        applyChoice(chooseNumber);
    }

    public void upBoxChoose(int chooseNumber)
    {
    }

    private void applyChoice(int chooseNumber)
    {
        // Ignored outside choice mode. It resets every slot sprite, marks the chosen one and
        // stores the number under systemChooseText. chooseNumber runs from 1 to the slot count,
        // and only 1 and 2 press a GameSystem choice button and play SPACE.
        if (chooseState)
        {
            print(chooseNumber);
            chooseButtonPanelAnimator.enabled = false;
            GameSystem.active.setAShine(true);

            iniChoosez();
            showChoosez[chooseNumber - 1].image.sprite = choosed;
            if (chooseNumber == 1)
            {
                GameSystem.active.leftChoose.press();
                chooseUI.Play("SPACE");
            }
            else if (chooseNumber == 2)
            {
                GameSystem.active.rightChoose.press();
                chooseUI.Play("SPACE");
            }
            DataCenter.GlobalDataFloatTable[systemChooseText] = chooseNumber;
        }
    }

    private void iniChoosez()
    {
        // Sets every slot image back to notChoosed.
        for (int i = 0; i < showChoosez.Length; i++)
        {
            showChoosez[i].image.sprite = notChoosed;
        }
    }
    public void chooseByKeyboard(int chooseNumber)
    {
        // Same as choose, without the mouse button check.
        applyChoice(chooseNumber);
    }

    /// <summary>
    /// 允許AVG按下按鍵直接顯示完一行字。
    /// </summary>
    public bool allowShowAllWorld = true;

    /// <summary>
    /// Float-table key holding the picked option: 0 before a pick, then 1 or 2. The conditional
    /// command's choice case reads it.
    /// </summary>
    public const string systemChooseText = "系統-選擇";
    /// <summary>
    /// True from an option line until a press after a pick; Update reads it for keys and presses.
    /// </summary>
    private bool chooseState;
    /// <summary>
    /// Sprites for the picked slot and the other slots.
    /// </summary>
    public Sprite choosed;
    public Sprite notChoosed;
}
