/*
 * Inspector-driven debug panel that, on each Update, reads its public toggles and applies them to
 * the game's static systems. One-shot actions (SetThisDontDestroyOnLoad, KillAll, Execute, Save,
 * Load) clear their own flag after firing, so each runs once per tick of the box. Cheats such as
 * UnlimitBullet, UnlimitHP, FastReload, FastCDRoll and FastSpeed are reapplied every frame, but
 * only after GameManager.The and a player control exist. BoolValue mirrors the DataCenter bool
 * entry named by SetName, and Save is also triggered by the "q" entry of keyboard.DownMoment.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DEBUG : MonoBehaviour
{
    public float FPS;
    public bool RunUpdateAtAwake;
    [HeaderAttribute("快速轉場")]
    public bool FastTurnScene;
    [HeaderAttribute("布林變數")]
    public string SetName;
    [HeaderAttribute("觀察布林變數")]
    public string BoolValue;
    [HeaderAttribute("設定布林變數")]
    public bool SetGlobalBoolValue;
    public bool Execute;

    [HeaderAttribute("無限噴灌")]
    public bool UnlimitFlamethrower;
    [HeaderAttribute("快速AVG")]
    public bool FastAVG;
    [HeaderAttribute("無限子彈")]
    public bool UnlimitBullet;
    [HeaderAttribute("無限生命")]
    public bool UnlimitHP;
    [HeaderAttribute("快速裝填")]
    public bool FastReload;
    [HeaderAttribute("快速冷卻射擊時間")]
    public bool FastCDShot;
    [HeaderAttribute("快速冷卻翻滾時間")]
    public bool FastCDRoll;
    [HeaderAttribute("速度快")]
    public bool FastSpeed;
    [HeaderAttribute("殺光所有敵人")]
    public bool KillAll;
    [HeaderAttribute("存檔")]
    public bool Save;
    public int SaveIndex;
    [HeaderAttribute("讀檔")]
    public bool Load;
    public int LoadIndex;

    [HeaderAttribute("是否讓測試工具延續到下個場景中")]
    public bool SetThisDontDestroyOnLoad;
    private void Awake()
    {
        if (RunUpdateAtAwake)
        {
            // Runs one pass of Update during Awake, so toggles set in the scene act before Start
            // and before the first frame.
            Update();
        }
        
    }

    // Start is called before the first frame update
    void Start()
    {
        // Destroy is carried out by Unity after the current frame's updates, so this object only
        // lasts for the frames up to that point.
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        if (SetThisDontDestroyOnLoad)
        {
            SetThisDontDestroyOnLoad = false;
            DontDestroyOnLoad(gameObject);
        }
        // Instantaneous rate from a single frame: a deltaTime of 0.02 s gives 50.
        FPS = 1 / Time.deltaTime;
        GameManager.FastTurnScene = FastTurnScene;
        if (KillAll)
        {
            KillAll = false;
            Battle.killAllMonsterzAndLifez();
        }
        if(DataCenter.GlobalDataBoolTable.ContainsKey(SetName))
        {
            // Shows the stored bool as text; the else branch shows a fixed label when SetName has
            // no entry.
            BoolValue = "" + DataCenter.GlobalDataBoolTable[SetName];
        }
        else
        {
            BoolValue = "未設定";
        }
        if (Execute)
        {
            Execute = false;
            // The indexer adds the key if it is missing or overwrites it if it exists.
            DataCenter.GlobalDataBoolTable[SetName] = SetGlobalBoolValue;
            print("設定 " + SetName + ":" + SetGlobalBoolValue);
        }
        if (Save || keyboard.DownMoment["q"])
        {
            Save = false;
            // The coroutine waits for the end of the frame, so the save and screenshot come after
            // rendering has finished.
            StartCoroutine(TakeAPicture());

        }
        if(Load)
        {
            new SaveSystem { SaveBlockIndex = LoadIndex }.LoadAndRun();
            Load = false;
        }
        // Everything below needs a live GameManager and player; without them the frame ends here.
        if (GameManager.The == null || !PlayerControl.IsPlayerControlExist)
            return;
        if (UnlimitBullet)
        {
            PlayerControl.doForAllPlayers((player) =>
            {
                player.clipManager.EquipClip.V = player.clipManager.EquipClip.max;
            });
        }
        if(UnlimitHP)
        {
            PlayerControl.doForAllPlayers((player) =>
            {
                player.HP.V = player.HP.max;
            });
        }
        if(FastReload)
        {
            PlayerControl.doForAllPlayers((player) =>
            {
                player.LoadBulletTimer.Cycle = .1f;
            });
        }
        if(FastCDRoll)
        {
            // Unlike the loops above, this one affects only PlayerControl.The and not every
            // player.
            PlayerControl.The.RollTimer.Cycle = 0.1f;
        }
        if(FastSpeed)
        {
            PlayerControl.The.xforce = 3000;
        }
        
    }
    private System.Collections.IEnumerator TakeAPicture()

    {
        yield return new WaitForEndOfFrame();
        var save = new SaveSystem { SaveBlockIndex = SaveIndex };
        save.Save();
        save.SaveScreen();
    }
}
