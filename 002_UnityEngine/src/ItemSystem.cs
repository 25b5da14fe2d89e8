using UnityEngine; 
using System.Collections.Generic;

/// <summary>
/// Static item state. PlayerHasItemz points at one character's list, so changes made through it
/// land in that list.
/// </summary>
public static class ItemSystem
{
    /// <summary>
    /// 小明持有的物品清單
    /// </summary>
    public static List<string> PlayerHasItemz;
    public static List<string> WomanPlayerHasItemz = new List<string>();
    public static List<string> ManPlayerHasItemz = new List<string>();
    /// <summary>
    /// 以ID去查詢的物品資料庫
    /// </summary>
    public static Dictionary<string, ItemContent> Dataz =
        new Dictionary<string, ItemContent>();

    private static List<ItemContent> RealData;

    /// <summary>
    /// 查詢小明是否有持有這個物品資料
    /// </summary>
    /// <param name="ID">物品資料的於資料庫中的ID</param>
    public static bool ContainsItem(string ID)
    {
        return PlayerHasItemz.Contains(ID);
    }

    public static void AddItem(string ID)
    {
        // New items go to the front, so the newest is at index 0 and older ones shift up by one.
        PlayerHasItemz.Insert(0,ID);
    }

    public static void Remove(int Index)
    {
        PlayerHasItemz.RemoveAt(Index);
    }

    public static void Remove(string ID)
    {
        // Removes only the first match. AddItem does not check for duplicates.
        PlayerHasItemz.Remove(ID);
    }

    /// <summary>
    /// 建構Dataz 數值
    /// </summary>
    public static void DatabaseSetDataz()
    {
        // Runs once, because setting RealData at the end marks the table as built (a missing
        // database leaves it unbuilt). Later calls do nothing, even after a language change.
        if (RealData == null)
        {
            ItemDatabase aDatabase = LanguageSystem.GetNowLanguageItemDatabase();
            if (!aDatabase)
            {
                Debug.Log("道具資料庫遺失！");
                return;
            }
            else
            {
                Debug.Log("道具資料庫成功初始化。");

            }
            Dataz.Clear();

            for (int i = 0; i < aDatabase.Dataz.Count; i++)
            {
                ItemContent Content = aDatabase.Dataz[i];
                // A duplicate ID is logged and the later entry skipped, so the first one wins.
                if (Dataz.ContainsKey(Content.ID))
                {
                    Debug.LogError("物品資料庫匯入重複的ID，" +
                        "請檢查是否輸入到一樣的ID。");
                }
                else
                {
                    Dataz.Add(Content.ID, Content);
                }

            }

            RealData = aDatabase.Dataz;

        }
    }
}
