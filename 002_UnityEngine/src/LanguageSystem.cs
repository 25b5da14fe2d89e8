/*
 * Loads localized assets by prefixing a path with the NowLanguage folder, for example
 * "ChineseTraditional/item-database". Each getter logs an error when the load finds nothing, but
 * it still returns the empty result, so callers must handle null.
 */
using UnityEngine;

public class LanguageSystem
{
  public static string NowLanguage = "ChineseTraditional";
  public static int NowLanguageIndex = 41;

  public static ItemDatabase GetNowLanguageItemDatabase()
  {
    ItemDatabase itemDatabase = ResourceLoader.GetData<ItemDatabase>(NowLanguage + "/item-database");

    if (!itemDatabase)
    {
      Debug.LogError("缺乏該語系道具資料");
    }

    return itemDatabase;
  }
  public static TextAsset GetNowLanguageTextAsset(string Origin)
  {
    TextAsset textAsset = ResourceLoader.GetText(NowLanguage + "/" + Origin);

    if (!textAsset)
    {
      Debug.LogError("缺乏該語系文字檔");
    }

    return textAsset;
  }
  public static TextAsset GetNowLanguageTextAsset(TextAsset Origin)
  {
    // Only the given asset's name is used, so it is swapped for the asset with the same name in
    // the current language folder.
    TextAsset textAsset = ResourceLoader.GetText(NowLanguage + "/" + Origin.name);

    if (!textAsset)
    {
      Debug.LogError("缺乏該語系文字檔");
    }

    return textAsset;
  }
  public static TextDatabase GetNowLanguageTextDatabase()
  {
    TextDatabase textDatabase = ResourceLoader.GetData<TextDatabase>(NowLanguage + "/text-database");

    if (!textDatabase)
    {
      Debug.LogError("缺乏該語系一般文字資料");
    }

    return textDatabase;
  }
}
