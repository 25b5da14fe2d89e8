/*
 * Static game-flow state and entry points for starting a new game. Both start methods call ini to
 * reset GameManager's static fields, the player lists, the DataCenter tables, the item lists and
 * the chapter, and only then call scene.Go with a fixed scene, so the new scene starts from the
 * cleared state.
 */
using UnityEngine;

internal class GameFlow
{
    public enum State
    {
        title, chooseToNewGame, game
    }

    public static GameManager.Mode mode;

    public static State state;
    /// <summary>
    /// Maps a base slot to a mode-specific slot: onePlayer keeps it, twoPlayer adds 10 (base 3
    /// becomes 13), and any other mode returns -1.
    /// </summary>
    public static int getRealIndex(GameManager.Mode mode, int baseIndex)
    {
        switch (mode)
        {
            case GameManager.Mode.onePlayer:
                Debug.Log(baseIndex);
                return baseIndex;
            case GameManager.Mode.twoPlayer:
                Debug.Log(baseIndex + 10);
                return baseIndex + 10;
            default:
                Debug.Log("-1");
                return -1;
        }
    }

    public static void startNewGameAtChooseDoor()
    {
        // -1 means no save slot, so ini clears the tables without keeping the stored mode.
        ini(-1);
        scene.Go("alaska-door");
    }

    public static void startNewGameAtStandard(int saveBlockIndex)
    {
        ini(saveBlockIndex);
        scene.Go("alaska-cabin-01");
    }
    
    
    private static void ini(int saveBlockIndex)
    {
        GameManager.NowSaveBlockIndex = saveBlockIndex;
        GameManager.ChangeToSceneName = "";
        GameManager.IsChangingMan = false;
        GameManager.LoadMode = false;
        GameManager.PlayerGoToPosition = "";
        GameManager.PreviousChangeScene = "";
        GameManager.SceneResetMode = false;
        GameManager.CrossSceneFullHp = true;
        GameManager.NewSceneState = PlayerControl.State.Normal;
        GameManager.The = null;

        PlayerControl.clearPlayers();

        // The stored mode survives the wipe only when it exists and a slot is given. For example,
        // startNewGameAtStandard(2) with "GameManager.mode" at 1 leaves that single float entry.
        if (DataCenter.GlobalDataFloatTable.ContainsKey("GameManager.mode") && saveBlockIndex != -1)
        {
            var mode = DataCenter.GlobalDataFloatTable["GameManager.mode"];
            DataCenter.GlobalDataBoolTable.Clear();
            DataCenter.GlobalDataFloatTable.Clear();
            DataCenter.GlobalDataFloatTable["GameManager.mode"] = mode;
            Debug.Log("帶有MODE");
        }
        else
        {
            DataCenter.GlobalDataBoolTable.Clear();
            DataCenter.GlobalDataFloatTable.Clear();
            Debug.Log("純開始");
        }

        //開始遊戲就讓分身結束
        DataCenter.GlobalDataBoolTable["PlayerControl.canUseSeparate"] = false;
        // The item lists are emptied before DatabaseSetDataz runs.
        ItemSystem.ManPlayerHasItemz.Clear();
        ItemSystem.WomanPlayerHasItemz.Clear();
        ItemSystem.DatabaseSetDataz();
        // Uses the slot stored at the top of ini, which is -1 for the choose-door start.
        new SaveSystem { SaveBlockIndex = GameManager.NowSaveBlockIndex }.setChapter(1);
    }

    internal static void clearCrossSceneObjectAndStaticPlayerzList()
    {
        // Destroys each object, then empties the list and the static player lists.
        for (int i = 0; i < GameManager.CrossSceneGameObjectz.Count; i++)
        {
            // Destroy is deferred by Unity, but the list and the player lists are emptied
            // immediately below.
            GameObject.Destroy(GameManager.CrossSceneGameObjectz[i]);
        }
        GameManager.CrossSceneGameObjectz.Clear();
        PlayerControl.clearPlayers();
    }
}
