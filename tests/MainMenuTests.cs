/*
 * Drives the title menu, the start panel, the save-slot grid and the options panel with key
 * presses. The tests check which panel is shown, which scene loads, and what the slots and
 * settings hold. Launch loads a scene with both levels registered as bare root objects and finds
 * the MainMenuHandle. Press sends whole presses, and WriteSave writes a slot as a level's autosave
 * does. The constructor resets the language, GameFlow.state and the static tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : EngineTest, IDisposable
{
    MainMenuHandle handle;

    public MainMenuTests()
    {
        // Slot and chapter labels are compared as Traditional Chinese strings.
        LanguageSystem.NowLanguage = "ChineseTraditional";
        GameFlow.state = GameFlow.State.title;
        DataCenter.GlobalDataBoolTable.Clear();
        DataCenter.GlobalDataFloatTable.Clear();
    }

    // SaveSystem.Save leaves these switched; they are the game's statics, shared by every test.
    void IDisposable.Dispose()
    {
        f.InTimeSave = true;
        f.DebugMode = false;
        // An unqualified Dispose() cannot bind to this explicit interface method, so it calls the
        // inherited EngineTest.Dispose, not itself.
        Dispose();
    }

    void Launch(string first = "MainMenu")
    {
        Scenes.RegisterAll(false);
        // Both levels are bare roots, so starting or continuing ends in a scene whose name can be
        // checked.
        EngineHost.RegisterScene("alaska-door", () => new GameObject("door-root"));
        EngineHost.RegisterScene("alaska-cabin-01", () => new GameObject("cabin-root"));
        EngineHost.LoadScene(first);
        // Two frames let the menu objects start before the handle is looked up.
        EngineHost.Frames(2);
        handle = UnityEngine.Object.FindObjectOfType<MainMenuHandle>();
    }

    static void Press(KeyCode key, int times = 1)
    {
        for (int i = 0; i < times; i++)
        {
            // Each press is a down frame and then an up frame, so repeats count as separate
            // presses.
            EngineHost.HeldKeys.Add(key);
            EngineHost.Frame();
            EngineHost.HeldKeys.Remove(key);
            EngineHost.Frame();
        }
    }

    // What a level's autosave leaves for a slot: the tables, the scene name and a screenshot.
    static void WriteSave(int slot, int chapter)
    {
        EngineHost.RegisterScene("alaska-cabin-01", () => new GameObject("cabin-root"));
        // Loading the cabin first makes the slot record alaska-cabin-01 as its scene.
        EngineHost.LoadScene("alaska-cabin-01");
        var save = new SaveSystem { SaveBlockIndex = slot };
        save.Save();
        save.SaveScreen();
        save.setChapter(chapter);
    }

    GameObject[] Panels() { return new[] { handle.First, handle.StartPanel, handle.ContinueArea, handle.Options }; }
    MainMenu_Continue Slots() { return handle.ContinueArea.GetComponent<MainMenu_Continue>(); }
    string Shown(GameObject panel) { return panel.transform.Find("choose").GetComponent<Image>().sprite.name; }

    [Fact]
    public void TitleChoiceIsClampedAndOpensTheStartPanelTheOptionsOrQuits()
    {
        Launch();
        Assert.Equal(new[] { handle.First }, Panels().Where(p => p.activeSelf));
        // Three S presses stop at the last entry and three ups stop at the first: the choice
        // clamps and does not wrap.
        Press(KeyCode.S, 3);
        Assert.Equal("title-quit", Shown(handle.First));
        Press(KeyCode.UpArrow, 3);
        Assert.Equal("title-start", Shown(handle.First));

        Press(KeyCode.Return);
        Assert.Equal(new[] { handle.StartPanel }, Panels().Where(p => p.activeSelf));
        Press(KeyCode.S, 3);
        Press(KeyCode.E);
        // The last start-panel entry returns to the title, whose choice is still on start.
        Assert.Equal(new[] { handle.First }, Panels().Where(p => p.activeSelf));
        // The Enter that opens a panel is not read again by the panel in the same frame.
        Press(KeyCode.E);
        Assert.Equal(new[] { handle.StartPanel }, Panels().Where(p => p.activeSelf));
        Press(KeyCode.S, 3);
        Press(KeyCode.E);

        // One S from start reaches options. After Escape the title keeps its choice, so one more S
        // reaches quit.
        Press(KeyCode.S);
        Press(KeyCode.E);
        Assert.Equal(new[] { handle.Options }, Panels().Where(p => p.activeSelf));
        Press(KeyCode.Escape);
        Assert.Equal(new[] { handle.First }, Panels().Where(p => p.activeSelf));
        Press(KeyCode.S);
        Press(KeyCode.E);
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void StartPanelOpensTheSlotsIn1Por2PAndStartsANewGameAtTheChooseDoorBehindTheFade()
    {
        DataCenter.GlobalDataBoolTable["door-open"] = true;
        DataCenter.GlobalDataFloatTable["GameManager.mode"] = 1;
        ItemSystem.ManPlayerHasItemz.Add("key");
        Launch();
        // The second entry opens the slots in 1P although the stored mode is 1, two-player as the
        // override test shows. After Escape the cursor stays there, so one S reaches the 2P entry.
        Press(KeyCode.E);
        Press(KeyCode.S);
        Press(KeyCode.E);
        Assert.Equal(new[] { handle.ContinueArea }, Panels().Where(p => p.activeSelf));
        Assert.Equal(GameManager.Mode.onePlayer, Slots().mode);
        Press(KeyCode.Escape);
        Assert.Equal(new[] { handle.StartPanel }, Panels().Where(p => p.activeSelf));
        Press(KeyCode.S);
        Press(KeyCode.E);
        Assert.Equal(GameManager.Mode.twoPlayer, Slots().mode);
        Press(KeyCode.Escape);

        // Two W presses reach the new-game entry. The fade keeps the menu for at least 0.9 s, then
        // alaska-door loads.
        Press(KeyCode.W, 2);
        Press(KeyCode.E);
        EngineHost.Seconds(0.9f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.True(handle.animator.GetCurrentAnimatorStateInfo(0).IsName("turn-black"));
        EngineHost.Seconds(0.2f);
        Assert.Equal("alaska-door", SceneManager.GetActiveScene().name);
        // The new game wipes both tables except canUseSeparate, empties the items and uses slot
        // -1, whose key reads save-block--1:Chapter.
        Assert.Equal(new Dictionary<string, bool> { { "PlayerControl.canUseSeparate", false } }, DataCenter.GlobalDataBoolTable);
        Assert.Empty(DataCenter.GlobalDataFloatTable);
        Assert.Empty(ItemSystem.ManPlayerHasItemz);
        Assert.Equal(-1, GameManager.NowSaveBlockIndex);
        Assert.Equal(1, f.intBook["save-block--1:Chapter"]);
    }

    [Fact]
    public void SlotsShowTheirSaveAndContinueLoadsItIntoTheSavedScene()
    {
        DataCenter.GlobalDataBoolTable["door-open"] = true;
        WriteSave(0, 2);
        // Clearing after the save means door-open can only come back through the load.
        DataCenter.GlobalDataBoolTable.Clear();
        Launch();
        Press(KeyCode.E);
        Press(KeyCode.S);
        Press(KeyCode.E);

        var blocks = Slots().SaveBlockz;
        // Slot 0 shows its chapter and a screenshot as wide as Screen.width. Slot 1 has no save,
        // so it shows the empty text and no image.
        Assert.Equal("儲存格1", blocks[0].SaveBlockNumberText.text);
        Assert.Equal("第二章", blocks[0].ChapterText.text);
        Assert.True(blocks[0].ScreenImage.enabled);
        Assert.Equal(Screen.width, blocks[0].ScreenImage.sprite.texture.width);
        Assert.Equal("儲存格2", blocks[1].SaveBlockNumberText.text);
        Assert.Equal("無", blocks[1].ChapterText.text);
        Assert.False(blocks[1].ScreenImage.enabled);

        Press(KeyCode.D);
        Assert.Equal(new[] { blocks[1] }, blocks.Where(b => b.SelectBox.activeSelf));
        // Continue on the empty slot does nothing: after 1.1 s the menu and its slots are still
        // up.
        Press(KeyCode.Return);
        EngineHost.Seconds(1.1f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.True(Slots().enabled);

        Press(KeyCode.A);
        Press(KeyCode.Return);
        EngineHost.Seconds(1.1f);
        Assert.Equal("alaska-cabin-01", SceneManager.GetActiveScene().name);
        Assert.True(DataCenter.GlobalDataBoolTable["door-open"]);
        Assert.Equal(0, GameManager.NowSaveBlockIndex);
        Assert.True(GameManager.LoadMode);
    }

    [Fact]
    public void SlotIndexRulesMapTheModeAndClampTheMoves()
    {
        // Two-player slots are offset by ten, and any other mode gives -1.
        Assert.Equal(3, GameFlow.getRealIndex(GameManager.Mode.onePlayer, 3));
        Assert.Equal(13, GameFlow.getRealIndex(GameManager.Mode.twoPlayer, 3));
        Assert.Equal(-1, GameFlow.getRealIndex((GameManager.Mode)2, 3));

        Launch();
        Press(KeyCode.E);
        Press(KeyCode.S);
        Press(KeyCode.E);
        var slots = Slots();
        var moves = new[] { KeyCode.LeftArrow, KeyCode.DownArrow, KeyCode.RightArrow, KeyCode.DownArrow, KeyCode.UpArrow, KeyCode.W, KeyCode.D, KeyCode.D, KeyCode.D, KeyCode.D };
        // After each move exactly one SelectBox is active, the one at Index; Left at 0 stays at 0.
        var expected = new[] { 0, 3, 4, 5, 2, 0, 1, 2, 3, 4 };
        for (int i = 0; i < moves.Length; i++)
        {
            Press(moves[i]);
            Assert.Equal(expected[i], slots.Index);
            Assert.Equal(new[] { slots.SaveBlockz[expected[i]] }, slots.SaveBlockz.Where(b => b.SelectBox.activeSelf));
        }
    }

    [Fact]
    public void NewGameIntoAUsedSlotAsksToOverrideAndRecordsThe2PSlot()
    {
        // Slot 13 is 2P slot 3 by getRealIndex.
        WriteSave(13, 3);
        GameFlow.state = GameFlow.State.chooseToNewGame;
        DataCenter.GlobalDataFloatTable["GameManager.mode"] = (float)GameManager.Mode.twoPlayer;
        DataCenter.GlobalDataBoolTable["door-open"] = true;
        Launch();
        Slots().aType = MainMenu_Continue.Type.StartNewGame;
        Press(KeyCode.E);
        Press(KeyCode.S);
        Press(KeyCode.E);
        Assert.Equal(GameManager.Mode.twoPlayer, Slots().mode);
        Assert.Equal("第三章", Slots().SaveBlockz[3].ChapterText.text);

        // Three D presses reach slot 3, which has a save, so Return asks before overwriting.
        // Escape closes only the question; two Returns ask again and confirm.
        Press(KeyCode.D, 3);
        Press(KeyCode.Return);
        Assert.True(Slots().CheckOverridePanel.activeSelf);
        Press(KeyCode.Escape);
        Assert.False(Slots().CheckOverridePanel.activeSelf);
        Assert.True(handle.ContinueArea.activeSelf);
        Press(KeyCode.Return);
        Press(KeyCode.Return);
        EngineHost.Seconds(1.1f);
        // The game runs in real slot 13 with its chapter reset from 3 to 1, and GameManager.mode 1
        // is the only float left.
        Assert.Equal("alaska-cabin-01", SceneManager.GetActiveScene().name);
        Assert.Equal(13, GameManager.NowSaveBlockIndex);
        Assert.Equal(1, f.intBook["save-block-13:Chapter"]);
        Assert.Equal(GameFlow.State.game, GameFlow.state);
        Assert.Equal(new[] { "PlayerControl.canUseSeparate" }, DataCenter.GlobalDataBoolTable.Keys);
        Assert.Equal(new Dictionary<string, float> { { "GameManager.mode", 1f } }, DataCenter.GlobalDataFloatTable);

        // An empty slot starts at once.
        EngineHost.LoadScene("MainMenu");
        EngineHost.Frame();
        handle = UnityEngine.Object.FindObjectOfType<MainMenuHandle>();
        Slots().aType = MainMenu_Continue.Type.StartNewGame;
        Press(KeyCode.E);
        Press(KeyCode.S, 2);
        Press(KeyCode.E);
        Press(KeyCode.D, 4);
        Press(KeyCode.Return);
        Assert.False(Slots().CheckOverridePanel.activeSelf);
        EngineHost.Seconds(1.1f);
        Assert.Equal(14, GameManager.NowSaveBlockIndex);
    }

    [Fact]
    public void SavedTablesComeBackPerSlotReplacingTheCurrentOnes()
    {
        DataCenter.GlobalDataBoolTable["door-open"] = true;
        DataCenter.GlobalDataBoolTable["light-on"] = false;
        DataCenter.GlobalDataFloatTable["hp"] = 2.5f;
        WriteSave(0, 1);
        DataCenter.GlobalDataBoolTable.Clear();
        DataCenter.GlobalDataFloatTable["hp"] = 7f;
        WriteSave(10, 1);

        // justLoad replaces the tables rather than merging: extra disappears, and slot 10's empty
        // bool table empties the current one.
        DataCenter.GlobalDataBoolTable["extra"] = true;
        new SaveSystem { SaveBlockIndex = 0 }.justLoad();
        Assert.Equal(new Dictionary<string, bool> { { "door-open", true }, { "light-on", false } }, DataCenter.GlobalDataBoolTable);
        Assert.Equal(new Dictionary<string, float> { { "hp", 2.5f } }, DataCenter.GlobalDataFloatTable);
        new SaveSystem { SaveBlockIndex = 10 }.justLoad();
        Assert.Empty(DataCenter.GlobalDataBoolTable);
        Assert.Equal(7f, DataCenter.GlobalDataFloatTable["hp"]);

        // Only written slots exist, and the stored screenshot keeps the screen's height.
        Assert.True(new SaveSystem { SaveBlockIndex = 10 }.IsExist());
        Assert.False(new SaveSystem { SaveBlockIndex = 1 }.IsExist());
        Assert.Equal(Screen.height, new SaveSystem { SaveBlockIndex = 10 }.LoadScreenImage().height);
    }

    [Fact]
    public void OptionsChangeAndSaveTheSettingsWhichTheNextBootAppliesAndResetRestores()
    {
        BootTests.ReloadSettings();
        Launch();
        Press(KeyCode.S);
        Press(KeyCode.E);
        // The presses change full screen, volume and resolution; each applies at once and is
        // written to PlayerPrefs.
        Press(KeyCode.D);
        Press(KeyCode.S);
        Press(KeyCode.D, 2);
        Press(KeyCode.S);
        Press(KeyCode.A);
        Assert.True(Screen.fullScreen);
        Assert.Equal(0.6f, AudioListener.volume, 3);
        Assert.Equal(1280, Screen.width);
        Assert.Equal(1, PlayerPrefs.GetInt("SystemSettingz.FullScreen"));
        Assert.Equal(0.6f, PlayerPrefs.GetFloat("SystemSettingz.Volume"), 3);
        Assert.Equal(720, PlayerPrefs.GetInt("SystemSettingz.resolution.height"));

        EngineHost.Reset();
        // The volume is set back to 1, so reading 0.6 after booting GameStart shows the saved
        // preference was applied.
        AudioListener.volume = 1;
        BootTests.ReloadSettings();
        Launch("GameStart");
        Assert.True(Screen.fullScreen);
        Assert.Equal(1280, Screen.width);
        Assert.Equal(0.6f, AudioListener.volume, 3);
        Press(KeyCode.S);
        Press(KeyCode.E);
        var options = handle.Options.GetComponent<Options>();
        Assert.Equal("60", options.VolumeOption.ValueText.text);
        Assert.Equal("1280x720(60fps)", options.ResolutionOption.ValueText.text);

        // Three S presses and Return reach reset: 1920 wide and volume 0.5, both written back to
        // PlayerPrefs.
        Press(KeyCode.S, 3);
        Press(KeyCode.Return);
        Assert.Equal(1920, Screen.width);
        Assert.Equal(0.5f, AudioListener.volume);
        Assert.Equal("50", options.VolumeOption.ValueText.text);
        Assert.Equal(1080, PlayerPrefs.GetInt("SystemSettingz.resolution.height"));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("SystemSettingz.Volume"));
    }
}
