/*
 * Saves and loads one save slot, numbered SaveBlockIndex, through f.boolBook, f.intBook,
 * f.stringBook and f.floatBook. Every key is prefixed with the slot number, so slots do not
 * overwrite each other. Save writes an exists flag, the scene name, both DataCenter global tables
 * and the item lists of up to two players, then calls f.HandSave. justLoad reads the same keys
 * back in the same shape, and LoadAndRun then passes the saved scene name to scene.Go. SaveScreen
 * stores a screenshot file and its size for the slot, and LoadScreenImage reads them back.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
class SaveSystem
{
    public int SaveBlockIndex;
    public bool IsExist()
    {
        return f.boolBook[WithIndexName("exist")];
    }
    public void LoadAndRun() {
        justLoad();
        scene.Go(f.stringBook[WithIndexName("player-scene-name")]);
    }
    public void justLoad()
    {
        f.DebugMode = true;//可以重複讀取單元 看個人
        GameManager.SceneResetMode = true;//重啟單元
        GameManager.LoadMode = true;

        // Both loads rely on keys that Save wrote for this same slot.
        LoadDictionaryBool("global-data-bool-table", DataCenter.GlobalDataBoolTable);
        LoadDictionaryFloat("global-data-float-table", DataCenter.GlobalDataFloatTable);

        tryLoadPlayer(0);
        tryLoadPlayer(1);

        Debug.Log(SaveBlockIndex + "- Load OK!");
    }
    public void setChapter(int c)
    {
        Debug.Log("設定章節" + c + "在" + SaveBlockIndex);
        f.intBook[WithIndexName("Chapter")] = c;
    }
    public int LoadChapter()
    {
        return f.intBook[WithIndexName("Chapter")];
    }
    public Texture2D LoadScreenImage()
    {
        // File.ReadAllBytes throws if no screenshot was saved for this slot.
        byte[] data = File.ReadAllBytes(Application.persistentDataPath + "/screen-" + SaveBlockIndex + ".png");

        Texture2D screen = new Texture2D(
            f.intBook[WithIndexName("screen-width")],
            f.intBook[WithIndexName("screen-height")]
            );

        // LoadImage replaces the texture's size and contents with those of the PNG, so the stored
        // size only sets the initial allocation.
        screen.LoadImage(data);
        return screen;
    }
    public void Save()//DataCenter呼叫
    {
        f.InTimeSave = false;
        f.DebugMode = true;

        f.boolBook[WithIndexName("exist")] = true;
        f.stringBook[WithIndexName("player-scene-name")] = scene.Name;

        //無角色狀態

        SaveDictionaryBool("global-data-bool-table", DataCenter.GlobalDataBoolTable);
        SaveDictionaryFloat("global-data-float-table", DataCenter.GlobalDataFloatTable);

        trySavePlayer(0);
        trySavePlayer(1);

        f.HandSave();

        Debug.Log(SaveBlockIndex + "- Save OK!");
    }
    public void SaveScreen()
    {
        ScreenCapture.CaptureScreenshot(Application.persistentDataPath + "/screen-" + SaveBlockIndex + ".png");
        f.intBook[WithIndexName("screen-width")] = Screen.width;
        f.intBook[WithIndexName("screen-height")] = Screen.height;
        Debug.Log("width:" + Screen.width + ",height:" + Screen.height);
    }
    /// <summary>
    /// A dictionary is stored as a count plus numbered key and value entries. Example: {"door":
    /// true} in slot 2 gives "save-block-2:global-data-bool-table-count" = 1, "...-0-key" = "door"
    /// and "...-0-value" = true. Entries left over from a larger earlier save stay in the books,
    /// but the count keeps them from being loaded.
    /// </summary>
    void LoadDictionaryBool(string Name, Dictionary<string, bool> GlobalDataBoolTable)
    {
        int count = f.intBook[WithIndexName(Name + "-count")];
        // Clearing first means Add cannot hit duplicate keys left from earlier contents.
        GlobalDataBoolTable.Clear();
        for (var i = 0; i < count; i++)
        {
            GlobalDataBoolTable.Add(
                f.stringBook[WithIndexName(
                    Name + "-" + i + "-key")]
                    ,
                f.boolBook[WithIndexName(
                    Name + "-" + i + "-value")]
                );
        }
    }
    void LoadDictionaryFloat(string Name, Dictionary<string, float> GlobalDataFloatTable)
    {
        int count = f.intBook[WithIndexName(Name + "-count")];
        GlobalDataFloatTable.Clear();
        for (var i = 0; i < count; i++)
        {
            GlobalDataFloatTable.Add(
                f.stringBook[WithIndexName(
                    Name + "-" + i + "-key")]
                    ,
                f.floatBook[WithIndexName(
                    Name + "-" + i + "-value")]
                );
        }
    }
    void SaveDictionaryBool(string Name, Dictionary<string, bool> GlobalDataBoolTable)
    {
        f.intBook[WithIndexName(Name + "-count")] = GlobalDataBoolTable.Count;
        var i = 0;
        foreach (var item in GlobalDataBoolTable)
        {
            f.stringBook[WithIndexName(Name + "-" + i + "-key")] = item.Key;
            f.boolBook[WithIndexName(Name + "-" + i + "-value")] = item.Value;
            i++;
        }
    }
    void SaveDictionaryFloat(string Name, Dictionary<string, float> GlobalDataFloatTable)
    {
        f.intBook[WithIndexName(Name + "-count")] = GlobalDataFloatTable.Count;
        var i = 0;
        foreach (var item in GlobalDataFloatTable)
        {
            f.stringBook[WithIndexName(Name + "-" + i + "-key")] = item.Key;
            f.floatBook[WithIndexName(Name + "-" + i + "-value")] = item.Value;
            i++;
        }
    }
    Texture2D ScaleTexture(Texture2D source, int targetWidth, int targetHeight)//自己製造轉換圖 貼圖方式
    {
        Texture2D result = new Texture2D(targetWidth, targetHeight, source.format, false);
        for (int i = 0; i < result.height; ++i)
        {
            for (int j = 0; j < result.width; ++j)
            {
                // Each target pixel samples the source bilinearly at its normalised position; for
                // example, column 50 of a 100-wide result reads u = 0.5.
                Color newColor = source.GetPixelBilinear((float)j / result.width, (float)i / result.height);
                result.SetPixel(j, i, newColor);
            }
        }
        return result;
    }




    void trySavePlayer(int index)
    {
        // Only as many players as PLAYERS holds are saved, so index 1 is skipped when there is
        // just one player.
        if (index >= PlayerControl.PLAYERS.Count)
        {
            Debug.Log("不執行存讀取玩家");
            return;
        }
        var player = PlayerControl.PLAYERS[index];

        var point = "PlayerControl.PLAYERS[" + index + "]";
        f.intBook[WithIndexName(point + ".HasItems.Count")] = player.HasItems.Count;

        var count = 0;
        foreach (var name in player.HasItems)
        {
            Debug.Log("save item:" + name);
            f.stringBook[WithIndexName(point + ".HasItems-" + count)] = name;
            count++;
        }
    }
    void tryLoadPlayer(int index)
    {
        if (index >= PlayerControl.PLAYERS.Count)
        {
            return;
        }
        Debug.Log("不執行存讀取玩家");
        var player = PlayerControl.PLAYERS[index];

        var point = "PlayerControl.PLAYERS[" + index + "]";
        var count = f.intBook[WithIndexName(point + ".HasItems.Count")];
        // The player's current items are replaced by the saved list, kept in saved order.
        player.HasItems.Clear();
        for (var i = 0; i < count; i++)
        {
            var str = f.stringBook[WithIndexName(point + ".HasItems-" + i)];
            player.HasItems.Add(str);
            Debug.Log("load item:" + str);
        }
    }
    string WithIndexName(string Name)
    {
        // For example, slot 1 and "exist" give "save-block-1:exist".
        return "save-block-" + SaveBlockIndex + ":" + Name; ;
    }
}
