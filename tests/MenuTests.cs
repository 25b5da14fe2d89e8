/*
 * Drives the start menu through EngineHost to check the first-launch language choice, page
 * switching behind the fade, ad removal with and without a web server, ad watching, save deletion,
 * chapter storage and the team links. Every test first calls Launch, which reloads the menu scene
 * and sets the menu field, so later asserts read the menu that is live at that moment. LocalServer
 * sets UNITY_WEB_BASE while it is open, and launches inside its using block see the game online.
 * Frames advance only when the test asks EngineHost for them.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : EngineTest
{
    /// <summary>
    /// Set by every Launch from StartMenu.active; when the scene reloads, a new StartMenu can
    /// replace the one held here.
    /// </summary>
    StartMenu menu;

    /// <summary>
    /// Sets the system language the engine reports, registers the scenes, loads the menu and runs
    /// one frame, so the StartMenu has started before the field is read.
    /// </summary>
    void Launch(string language = "ChineseTraditional")
    {
        Environment.SetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE", language);
        Scenes.RegisterAll(true);
        EngineHost.LoadScene("menu");
        EngineHost.Frame();
        menu = StartMenu.active;
    }

    GameObject[] Pages()
    {
        // Lists the pages the menu switches between; the page test asserts that exactly one of
        // them is active after each switch.
        return new[] { menu.first, menu.languagePanel, menu.nowUI.needToOpenSupportUsPage, menu.epChoose, menu.noSign, menu.payFailed, menu.paySuccess, menu.team, menu.card, menu.esc, menu.nowUI.donte };
    }

    // The local server answers in real time, while frames run as fast as they can.
    static void Until(Func<bool> done)
    {
        // Waits up to ten seconds of wall time rather than a count of frames, and does not assert,
        // so callers check the outcome themselves.
        var end = DateTime.UtcNow.AddSeconds(10);
        while (!done() && DateTime.UtcNow < end) { EngineHost.Frame(); System.Threading.Thread.Sleep(2); }
    }

    void Faded(Action open)
    {
        open();
        // Running 1.1 s carries the fade past its end, so blackStep must be back at zero once the
        // new page is up.
        EngineHost.Seconds(1.1f);
        Assert.Equal(0, menu.blackStep);
    }

    [Fact]
    public void FirstLaunchPicksTheLanguageFromTheSystem()
    {
        // The system reports ChineseSimplified, yet the stored index is 41, the SystemLanguage
        // value of ChineseTraditional, and the stored name is ChineseTraditional.
        Launch("ChineseSimplified");
        Assert.True(menu.languagePanel.activeSelf);
        Assert.True(menu.ok.activeSelf);
        Assert.Equal(41, f.intBook["LanguageSystem.NowLanguageIndex"]);
        Assert.Equal("ChineseTraditional", f.stringBook["LanguageSystem.NowLanguage"]);
        // Picking English stores 10, its SystemLanguage value, and highlights the second language
        // section instead of the first.
        menu.setNowLanguage("English");
        Assert.Equal(10, f.intBook["LanguageSystem.NowLanguageIndex"]);
        Assert.True(menu.uiLanguageSectionz[1].show.activeSelf);
        Assert.False(menu.uiLanguageSectionz[0].show.activeSelf);

        // With the saved prefs wiped this is a first launch again, and a German system ends up
        // stored as English (10).
        PlayerPrefs.DeleteAll();
        Launch("German");
        Assert.Equal(10, LanguageSystem.NowLanguageIndex);
        Assert.Equal("English", f.stringBook["LanguageSystem.NowLanguage"]);
        // This is the second launch since the wipe: the panel stays closed, the play count is 2,
        // and English is kept although the system now reports ChineseTraditional.
        Launch("ChineseTraditional");
        Assert.False(menu.languagePanel.activeSelf);
        Assert.Equal(2, f.intBook[StartMenu.playCount]);
        Assert.Equal("English", LanguageSystem.NowLanguage);
    }

    [Fact]
    public void EveryPageOpensBehindTheFadeAlone()
    {
        Launch();
        Faded(menu.backToMenu);
        // Each openers[i] must leave exactly shown[i] active; the last step uses the host's click
        // command to go back from the donation page to the support page.
        var openers = new Action[] { menu.openEpChoose, menu.backToMenu, menu.openLanguage, menu.backToMenu, menu.openSupportUs, menu.openTeam, menu.backSupportUs, menu.openCard, menu.openDonte, () => Host("click btn-back") };
        var shown = new[] { menu.epChoose, menu.first, menu.languagePanel, menu.first, menu.nowUI.needToOpenSupportUsPage, menu.team, menu.nowUI.needToOpenSupportUsPage, menu.card, menu.nowUI.donte, menu.nowUI.needToOpenSupportUsPage };
        for (int i = 0; i < openers.Length; i++)
        {
            Faded(openers[i]);
            Assert.Equal(new[] { shown[i] }, Pages().Where(p => p.activeSelf));
        }

        // The second opener is called while the first fade still runs and is ignored, so the team
        // page stays.
        menu.openTeam();
        menu.openEpChoose();
        EngineHost.Seconds(1.1f);
        Assert.True(menu.team.activeSelf);

        // Each Escape, held for one frame, steps back: team to support, support to first, first to
        // the escape page, and the escape page back to first.
        foreach (var expected in new[] { menu.nowUI.needToOpenSupportUsPage, menu.first, menu.esc, menu.first })
        {
            EngineHost.HeldKeys.Add(KeyCode.Escape);
            EngineHost.Frame();
            EngineHost.HeldKeys.Clear();
            EngineHost.Seconds(1.1f);
            Assert.Equal(new[] { expected }, Pages().Where(p => p.activeSelf));
        }
    }

    [Fact]
    public void RemovingAdsOfflineFailsAndOnlineGoesThroughTheStore()
    {
        Launch();
        var removeAd = menu.GetComponent<RemoveAd>();
        // With no server set, buying fails at once and the remove-ad flag stays false.
        removeAd.OnPurchaseClicked("support_1");
        Assert.True(menu.payFailed.activeSelf);
        Assert.False(f.boolBook["remove-ad"]);

        using (var server = new LocalServer())
        {
            // NT$30.00 is shown as NT$30, while NT$90.50 keeps its fraction, as the asserts below
            // check across two language sections.
            StandInStore.Prices["support_1"] = "NT$30.00";
            StandInStore.Prices["support_2"] = "NT$90.50";
            Launch();
            removeAd = menu.GetComponent<RemoveAd>();
            Until(() => menu.uiLanguageSectionz[1].pricez[0].text != "");
            Assert.Equal("NT$30", menu.uiLanguageSectionz[1].pricez[0].text);
            Assert.Equal("NT$90.50", menu.uiLanguageSectionz[0].pricez[1].text);

            // The store declines purchases until LetPurchasesThrough is set, so this click fails
            // even online.
            removeAd.OnPurchaseClicked("support_1");
            Until(() => menu.payFailed.activeSelf);
            Assert.True(menu.payFailed.activeSelf);
            Assert.False(f.boolBook["remove-ad"]);

            StandInStore.LetPurchasesThrough = true;
            removeAd.OnPurchaseClicked("support_1");
            Until(() => menu.thanYou.activeSelf);
            Assert.True(f.boolBook["remove-ad"]);
            Assert.True(menu.paySuccess.activeSelf);
        }
        // Relaunching after the server is gone still reads the stored flag.
        Launch();
        Assert.True(f.boolBook["remove-ad"]);
    }

    [Fact]
    public void WatchingAnAdNeedsAReadyPlacement()
    {
        Launch();
        var watch = menu.GetComponent<WatchAd>();
        watch.toWatchAd();
        Assert.True(watch.noSign.activeSelf);
        Assert.False(watch.thankYou.activeSelf);

        // A skipped video gives no thanks and only a finished one shows thankYou; no banner object
        // is created.
        Advertisement.StandInMakeReady("video", ShowResult.Skipped);
        watch.toWatchAd();
        EngineHost.Frame();
        Assert.False(watch.thankYou.activeSelf);
        Advertisement.StandInMakeReady("video", ShowResult.Finished);
        watch.toWatchAd();
        EngineHost.Frame();
        Assert.True(watch.thankYou.activeSelf);
        Assert.False(GameObject.Find("GoogleAD/Banner"));
    }

    [Fact]
    public void DeletingSavedDataStartsOverAsAFirstLaunch()
    {
        // Launching twice makes the second launch skip the language panel, so the reset below is
        // visible.
        Launch();
        Launch();
        Assert.False(menu.languagePanel.activeSelf);
        f.boolBook["remove-ad"] = true;
        GameObject.FindObjectOfType<RemoveSaveData>().removeSaveData();
        Assert.False(f.isExist("remove-ad"));
        // Two frames let the menu reload: a new StartMenu replaces the old one, in the
        // first-launch state with a play count of 1.
        EngineHost.Frames(2);
        Assert.NotSame(menu, StartMenu.active);
        Assert.True(StartMenu.active.languagePanel.activeSelf);
        Assert.Equal(1, f.intBook[StartMenu.playCount]);

        // clearAllSave goes further than removeSaveData and also removes the play count.
        StartMenu.active.first.GetComponentInChildren<TestGoogleSave>(true).clearAllSave();
        Assert.False(f.isExist(StartMenu.playCount));
    }

    [Fact]
    public void ChapterProgressIsLoadedAndStoredWhole()
    {
        f.SaveFloat("ep", 2);
        Launch();
        Assert.Equal(2f, DataCenter.GlobalDataFloatTable["ep"]);
        Faded(menu.backToMenu);
        Host("type ep-input 3.7");
        Host("click btn-set-ep");
        Assert.Equal(3.7f, DataCenter.GlobalDataFloatTable["ep"]);
        // Saving keeps only the whole part, so 3.7 is stored as 3, not rounded to 4.
        menu.saveTableToForever();
        Assert.Equal(3f, f.LoadFloat("ep"));
    }

    [Fact]
    public void TeamLinksReportTheirAddresses()
    {
        Launch();
        var output = new StringWriter();
        var saved = Console.Out;
        // OpenURL writes its address to the console, so the output is captured here, and finally
        // restores Console.Out even if a call throws.
        Console.SetOut(output);
        try
        {
            var team = menu.team.GetComponentInChildren<TeamPanel>(true);
            team.startGotoFB();
            team.startOpenTwitter();
        }
        finally { Console.SetOut(saved); }
        Assert.Contains("OpenURL: https://www.facebook.com/", output.ToString());
        Assert.Contains("OpenURL: https://twitter.com/", output.ToString());
    }

    // A web server on this machine that answers every request, pointed at through UNITY_WEB_BASE.
    sealed class LocalServer : IDisposable
    {
        /// <summary>
        /// Closed in Dispose, which also makes the accept loop end.
        /// </summary>
        readonly HttpListener listener = new HttpListener();
        public LocalServer()
        {
            // Random.Next excludes its upper bound, so the port lies in 20000 to 39999, and the
            // environment variable carries the same base without the trailing slash.
            var port = new System.Random().Next(20000, 40000);
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Environment.SetEnvironmentVariable("UNITY_WEB_BASE", "http://127.0.0.1:" + port);
            // Answers each request with an empty 200. Once the listener is closed, GetContextAsync
            // throws and the loop returns.
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    try
                    {
                        var ctx = await listener.GetContextAsync();
                        ctx.Response.StatusCode = 200;
                        ctx.Response.Close();
                    }
                    catch (Exception) { return; }
                }
            });
        }
        public void Dispose()
        {
            // Cleared first, so launches after the using block run offline again.
            Environment.SetEnvironmentVariable("UNITY_WEB_BASE", null);
            listener.Close();
        }
    }
}
