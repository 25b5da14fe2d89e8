// The PC menu scene ("MainMenu"): the title, the start panel, the save slots with the override
// prompt, and the options, under MainMenuHandle with its fade.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// SlotCount sizes both the SaveBlockz array and the loop in SlotList, so the menu always gets
    /// six slot objects, "slot-0" to "slot-5", with Index 0 to 5.
    /// </summary>
    public const int SlotCount = 6;

    /// <summary>
    /// Only the title page gets true as the third Page argument. The four page objects go both to
    /// the handle and to the title's MainMenu_First, so both hold the same pages.
    /// </summary>
    static void MainMenu()
    {
        Obj("Main Camera", null, typeof(AudioListener));
        var canvas = Obj("Canvas", null, typeof(Canvas)).transform;
        var handle = MenuHandle("MainMenuHandle", canvas);

        var title = Page("First", handle.transform, true);
        var start = Page("StartPanel", handle.transform);
        var slots = Page("ContinueArea", handle.transform);
        var options = Page("Options", handle.transform);
        handle.First = title;
        handle.StartPanel = start;
        handle.ContinueArea = slots;
        handle.Options = options;

        var first = title.AddComponent<MainMenu_First>();
        first.ChooseShower = Add<Image>("choose", title.transform);
        // The order of Choosez follows the title entries start, options and quit. ChooseShower
        // starts on Choosez[0], so "title-start" is shown at first.
        first.Choosez = new[] { Blank("title-start"), Blank("title-options"), Blank("title-quit") };
        first.ChooseShower.sprite = first.Choosez[0];
        first.Title = title;
        first.StartPanel = start;
        first.Continue = slots;
        first.Options = options;

        // One MainMenu_Continue is built here, with type Continue and goBackStart, and that same
        // instance goes to the title at this step and to the start panel below. It must exist
        // before either field is set.
        var continuing = SlotList(slots, handle, MainMenu_Continue.Type.Continue, MainMenu_Continue.BackDoing.goBackStart);
        first.aMainMenu_Continue = continuing;

        var panel = start.AddComponent<MainMenu_Start>();
        panel.ChooseShower = Add<Image>("choose", start.transform);
        // The start panel has four entries. As on the title, its shower starts on the first one,
        // "start-new-game".
        panel.Choosez = new[] { Blank("start-new-game"), Blank("start-1p"), Blank("start-2p"), Blank("start-back") };
        panel.ChooseShower.sprite = panel.Choosez[0];
        panel.mainMenu_Continue = continuing;
        panel.Title = title;

        var fullScreen = Row<UISettingBoolOption>("fullscreen", options.transform, "Full screen");
        var volume = Row<UISettingFloatOption>("volume", options.transform, "Volume");
        // Volume is the only row given a range, 0 to 100.
        volume.aRange = new Range { Start = 0, End = 100 };
        var resolution = Row<UISettingResolutionOption>("resolution", options.transform, "Resolution");
        // Reset is built with Add, not Row, so it gets only a label and the two colours: no value
        // text and no arrows.
        var reset = Add<UISettingResetOption>("reset", options.transform);
        reset.LabelText = Label("label", reset.transform, "Reset");
        reset.SelectingColor = Color.yellow;
        reset.NoSelectingColor = Color.white;
        var settings = options.AddComponent<Options>();
        settings.FullScreenOption = fullScreen;
        settings.VolumeOption = volume;
        settings.ResolutionOption = resolution;
        // UISettingOptionz holds the rows in the order fullscreen, volume, resolution, reset, the
        // same order in which they were added under the options page.
        settings.UISettingOptionz = new List<UISettingOption> { fullScreen, volume, resolution, reset };
        // The reset row's key event calls ResetToDefault on the Options component. Escape on the
        // options page returns through the handle's BackToFirst.
        reset.OnKeyDown.AddListener(settings.ResetToDefault);
        settings.OnEscapeKeyDown.AddListener(handle.BackToFirst);
    }

    // The menu's handle with its fade to black.
    public static MainMenuHandle MenuHandle(string name, Transform parent)
    {
        // The Animator is added to the handle's own object. Of its three states, only "clear" and
        // "black" get true as the third argument. "turn-black" is the only one given a fourth,
        // "black".
        var handle = Add<MainMenuHandle>(name, parent);
        handle.animator = handle.gameObject.AddComponent<Animator>();
        handle.animator.AddState("clear", 1f, true);
        handle.animator.AddState("turn-black", 1f, false, "black");
        handle.animator.AddState("black", 1f, true);
        return handle;
    }

    // The save slots with their tips and the override prompt, on the page, under the handle's fade.
    public static MainMenu_Continue SlotList(GameObject slots, MainMenuHandle handle, MainMenu_Continue.Type type, MainMenu_Continue.BackDoing back)
    {
        var continuing = slots.AddComponent<MainMenu_Continue>();
        continuing.aMainMenuHandle = handle;
        continuing.aType = type;
        continuing.backDoing = back;
        continuing.SaveBlockz = new SaveBlock[SlotCount];
        // Each block gets its index, a link back to the shared MainMenu_Continue, empty number and
        // chapter texts, a screen image and a "select-box" picture, and is stored at
        // SaveBlockz[i].
        for (int i = 0; i < SlotCount; i++)
        {
            var block = Add<SaveBlock>("slot-" + i, slots.transform);
            block.Index = i;
            block.mainMenu_Continue = continuing;
            block.SaveBlockNumberText = Label("number", block.transform, "");
            block.ChapterText = Label("chapter", block.transform, "");
            block.ScreenImage = Add<Image>("screen", block.transform);
            block.SelectBox = Picture("select", block.transform, "select-box").gameObject;
            continuing.SaveBlockz[i] = block;
        }
        continuing.chooseSelectDataText = Tip("tip-choose", slots.transform, MultiLanguageText.Word.EChooseTip);
        continuing.backText = Tip("tip-back", slots.transform, MultiLanguageText.Word.ESCBack);
        // The override panel is a page nested under the slots page, and the CoverSave tip is
        // placed inside it rather than on the slots page.
        continuing.CheckOverridePanel = Page("override", slots.transform);
        continuing.CoverSaveText = Tip("cover-save", continuing.CheckOverridePanel.transform, MultiLanguageText.Word.CoverSave);
        return continuing;
    }

    /// <summary>
    /// Tip puts a Text and a MultiLanguageText on the same object and sets only the word.
    /// </summary>
    static Text Tip(string name, Transform parent, MultiLanguageText.Word word)
    {
        var text = Add<Text>(name, parent);
        text.gameObject.AddComponent<MultiLanguageText>().word = word;
        return text;
    }

    /// <summary>
    /// Row is generic so that each option type keeps its own class while sharing one layout: label,
    /// empty value text, left and right arrows, yellow while selected, white otherwise.
    /// </summary>
    static T Row<T>(string name, Transform parent, string label) where T : UISettingOption
    {
        var row = Add<T>(name, parent);
        row.LabelText = Label("label", row.transform, label);
        row.ValueText = Label("value", row.transform, "");
        row.LeftIcon = Picture("left", row.transform, "arrow-left");
        row.RightIcon = Picture("right", row.transform, "arrow-right");
        row.SelectingColor = Color.yellow;
        row.NoSelectingColor = Color.white;
        return row;
    }
}
