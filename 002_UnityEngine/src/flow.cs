/*
 * Runs a list of text commands, one per line, as a per-frame script. Update loads WaitToDo from
 * WaitToDoScritpt when UISetScript is set, then calls DoWork each frame while commands remain and
 * Playing is true. A command finishes by calling NextWork, which only sets ToNextWork. DoWork
 * checks that flag after the switch, advances DoingIndex, resets WorkedTime, and then loops,
 * stops, or destroys the object. Commands can show or hide objects by index, toggle components,
 * play sounds, and send messages by name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class flow : MonoBehaviour
{
    public GameObjectContainer aGameObjectContainer;
    public bool DebugInfomation=true;
    public bool InitialEvent=true;
    public int DoingIndex;
    /// <summary>
    /// True once DoingIndex is past the last command; NowWorkEvent must only be read while this is
    /// false.
    /// </summary>
    public bool IsAllWorkDone{ get { return DoingIndex >= WaitToDo.Count; } }
    public string NowWorkEvent { get { return WaitToDo[DoingIndex]; } }
    public List<string> WaitToDo = new List<string>();
    public bool Loop = false;
    public MonoBehaviour[] MonoBehaviourz;
    public bool overAndDestroySelf = true;
    public bool Playing = true;
    public bool UISetScript = false;
    [Multiline]
    public string WaitToDoScritpt;
    public float WorkedTime = 0;


    /// <summary>
    /// Logging is off for flows created here, and the script is parsed on the new object's first
    /// Update.
    /// </summary>
    public static void StartFlow(string script)
    {
        var newFlow = scene.Create("flow").AddComponent<flow>();
        newFlow.DebugInfomation = false;
        newFlow.UISetScript = true;
        newFlow.WaitToDoScritpt = script;
    }
    /// <summary>
    /// Runs the current command once per frame. A command that does not call NextWork stays current
    /// and runs again next frame, adding GameTime.delta to WorkedTime. For example "wait,2" repeats until
    /// WorkedTime reaches 2 seconds.
    /// </summary>
    public void DoWork()
    {
        var WorkString = NowWorkEvent;
        // Fields are not trimmed, so a leading space makes the command name miss every case.
        var words = WorkString.Split(',');    //有可能有分隔文字
        var command = words[0];                       //第1參數是指令
        if (InitialEvent)
        {
            print(string.Format("事件:[{0}] 開始執行,遊戲時間[{1}]", WorkString, GameTime.total.ToString("0.00")));
        }
        switch (command)
        {
            case "idle":
                NextWork();
                break;
            case "wait":
                float waitSeconds = float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture);
                // The check runs before this frame's time is added, so the wait ends on the first
                // frame that begins with WorkedTime at or above the value.
                if (WorkedTime >= waitSeconds)
                {
                    NextWork();
                }
                break;
            case "play-sound":
                var audioClipKey = words[1];                     //第2參數是音效字典的key

                // The field count picks the form: 2 fields play the key with 0, 3 pass Play's
                // second argument, 4 add a volume, and 5 or more also pick a mixer group by index
                // from GameSystem.active.audioMixerGroups.
                if (words.Length == 2)
                {
                    sound.Play(audioClipKey, 0f);
                }else if (words.Length == 3) {             //是否強制撥放新的聲音
                    var newSoundOn = float.Parse(words[2]);    //0不強制撥放,1強制撥放
                    sound.Play(audioClipKey, newSoundOn);
                }else if(words.Length == 4)  //指定音量
                {
                    var newSoundOn = float.Parse(words[2]);    //0不強制撥放,1強制撥放
                    var newVolume = float.Parse(words[3], System.Globalization.CultureInfo.InvariantCulture);
                    sound.Play(audioClipKey, newSoundOn).volume = newVolume;
                }
                else
                {                      //指定混音器輸出
                    var newSoundOn = float.Parse(words[2]);    //0不強制撥放,1強制撥放
                    var newVolume = float.Parse(words[3], System.Globalization.CultureInfo.InvariantCulture);
                    var newMixValue = int.Parse(words[4]);    //混音器輸出
                    var aAudioSource = sound.Play(audioClipKey, newSoundOn);
                    aAudioSource.volume = newVolume;
                    aAudioSource.outputAudioMixerGroup =GameSystem.active.audioMixerGroups[newMixValue];
                }
                NextWork();
                break;
            case "play-BGM":
                var AKey = words[1];                     //第1參數是音效字典的key
                BGM.Play(AKey);
                NextWork();
                break;
            case "go":
                // This case does not call NextWork, so the command stays current unless something
                // else calls it.
                CrossSceneSystem.The.GoScene(words[1]);
                break;
            case "call-down":
                var methodName = words[1];
                BroadcastMessage(methodName, SendMessageOptions.DontRequireReceiver);
                NextWork();
                break;
            case "call-up":
                var methodName2 = words[1];
                SendMessageUpwards(methodName2, SendMessageOptions.DontRequireReceiver);
                NextWork();
                break;
            case "call-self":
                var methodName3 = words[1];
                SendMessage(methodName3, SendMessageOptions.DontRequireReceiver);
                NextWork();
                break;
            case "open":
                // The index goes through GetIntByString, so text that is not an integer acts on
                // element 0.
                aGameObjectContainer.GameObjectz[GetIntByString(words[1])].SetActive(true);
                NextWork();
                break;
            case "close":
                aGameObjectContainer.GameObjectz[GetIntByString(words[1])].SetActive(false);
                NextWork();
                break;
            case "disable":
                MonoBehaviourz[GetIntByString(words[1])].enabled=false;
                NextWork();
                break;
            case "enable":
                MonoBehaviourz[GetIntByString(words[1])].enabled = true;
                NextWork();
                break;

            // An empty line, such as the last one left by a trailing newline, only moves on.
            case "":
                NextWork();
                break;
            // An unknown command never advances, so it repeats and logs every frame.
            default:
                print("no script");
                break;
        }


        if (ToNextWork)
        {
            // NowWorkEvent still names the finished command, because DoingIndex has not moved yet.
            print(string.Format("事件:[{0}] 已經結束,遊戲時間[{1}],事件耗時[{2}]", NowWorkEvent, GameTime.total.ToString("0.0"), WorkedTime.ToString("0.00")));
            DoingIndex += 1;
            WorkedTime = 0;
            InitialEvent = true;
            if (IsAllWorkDone)
            {
                if (Loop)
                {
                    DoingIndex = 0;
                    print("Next Loop Do Again");
                }
                else
                {
                    print("Over");
                    if (overAndDestroySelf)
                    {
                        // With overAndDestroySelf off, the object stays, and Update stops calling
                        // DoWork because all work is done.
                        Destroy(gameObject);
                    }
                    return;
                }
            }
            ToNextWork = false;
        }
        else
        {
            WorkedTime += GameTime.delta;
            InitialEvent = false;
        }
    }

    public void NextWork()
    {
        ToNextWork = true;
    }

    /// <summary>
    /// Hides MonoBehaviour.print for calls made inside this class, so every log here depends on
    /// DebugInfomation.
    /// </summary>
    public void print(object obj)
    {
        if (DebugInfomation)
        {
            Debug.Log(obj);
        }
    }
    public void ScriptSetWaitToDo()
    {
        WaitToDo.Clear();
        DoingIndex = 0;
        // Replaces the list and restarts at the first line, splitting the text at each newline
        // after Kill("\r").
        WaitToDo.AddRange(WaitToDoScritpt.Kill("\r").Split('\n'));
    }

    int GetIntByString(string str) {
        int Result = 0;
        if (int.TryParse(str, out Result))
        {
            return Result;
        }
        print("錯誤的數值資料!(傳回0): " + str);
        return 0;
    }
    void Start()
    {
    }

    public void setPlaying() {
        Playing = true;
    }
    void Update()
    {
        // The flag is cleared first so the script is parsed only once; DoWork then runs in the
        // same frame.
        if (UISetScript) {
            UISetScript = false;
            ScriptSetWaitToDo();
        }
        if (IsAllWorkDone == false && Playing)   //還沒做完的話
        {
            DoWork();
        }
    }
    bool ToNextWork = false;
}
