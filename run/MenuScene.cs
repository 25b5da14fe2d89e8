// The mobile menu scene ("menu"): the StartMenu with its pages, the black fade, remove-ads and watch-ad.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// The EventSystem object is what lets the uGUI buttons below receive clicks. GoogleAD gets a
    /// banner picture as its child, and GameInit is added with no fields set.
    /// </summary>
    static void Menu()
    {
        Obj("Main Camera", null, typeof(AudioListener));
        Obj("EventSystem", null, typeof(EventSystem));
        var ad = Add<GoogleAD>("GoogleAD");
        ad.banner = Picture("Banner", ad.transform, "banner").gameObject;
        Add<GameInit>("GameInit");

        var canvas = Obj("Canvas", null, typeof(Canvas)).transform;
        var menu = Add<StartMenu>("StartMenu", canvas);
        // RemoveAd, WatchAd and the fade Animator all sit on the StartMenu object. The first
        // supportUs entry is the one each language's remove-ad button buys in Section.
        var removeAd = menu.gameObject.AddComponent<RemoveAd>();
        removeAd.supportUs = new[] { "support_1", "support_2" };
        var watchAd = menu.gameObject.AddComponent<WatchAd>();
        // The fade has four states. The two 0.5-second transitions name "black" and "clear" as
        // their fourth argument. Each transition has an event at 0.5, the same value as its
        // duration argument: onBlackAlphaTo1 and onBlackAlphaTo0. The chained AddEvent calls both
        // apply to this one animator.
        var black = menu.gameObject.AddComponent<Animator>();
        black.AddState("clear", 1f, true);
        black.AddState("black-alpha-to-1", 0.5f, false, "black");
        black.AddState("black", 1f, true);
        black.AddState("black-alpha-to-0", 0.5f, false, "clear");
        black.AddEvent("black-alpha-to-1", 0.5f, "onBlackAlphaTo1").AddEvent("black-alpha-to-0", 0.5f, "onBlackAlphaTo0");
        menu.blackAnimator = black;

        var first = Page("first", canvas, true).transform;
        menu.first = first.gameObject;
        Btn("btn-start", first, "Start", menu.openEpChoose);
        Btn("btn-language", first, "Language", menu.openLanguage);
        Btn("btn-support", first, "Support us", menu.openSupportUs);
        // RemoveSaveData is created under the first page, and its removeSaveData method becomes
        // that button's handler.
        Btn("btn-delete-data", first, "Delete saved data", Add<RemoveSaveData>("RemoveSaveData", first).removeSaveData);
        // "tip-choose" gets a Text but no word set. "tip-back" is given ESCBack and then found
        // again by name under the first page to add its Text.
        Add<MultiLanguageText>("tip-choose", first).gameObject.AddComponent<Text>();
        Add<MultiLanguageText>("tip-back", first).word = MultiLanguageText.Word.ESCBack;
        first.Find("tip-back").gameObject.AddComponent<Text>();
        var save = Add<TestGoogleSave>("TestGoogleSave", first);
        save.inputField = Add<InputField>("ep-input", save.transform);
        Btn("btn-set-ep", save.transform, "Set ep", save.setEp);
        Btn("btn-clear-save", save.transform, "Clear save", save.clearAllSave);
        // The "Save ep" button sits under TestGoogleSave but calls the menu's saveTableToForever,
        // not a method of save.
        Btn("btn-save-ep", save.transform, "Save ep", menu.saveTableToForever);

        var language = Page("language", canvas).transform;
        language.gameObject.AddComponent<LanguagePanel>();
        menu.languagePanel = language.gameObject;
        var switcher = Add<LanguageSwitcher>("LanguageSwitcher", language);
        // The switcher holds the zh and en pictures. The en one is hidden here, so zh shows first.
        // Its own animator loops "switch" with a "next" event at 1.
        switcher.languagez = new[] { Picture("lang-zh", switcher.transform, "lang-zh"), Picture("lang-en", switcher.transform, "lang-en") };
        switcher.languagez[1].gameObject.SetActive(false);
        var switching = switcher.gameObject.AddComponent<Animator>();
        switching.AddState("switch", 1f, true);
        switching.AddEvent("switch", 1f, "next");
        // Both OK and Back on the language page call backToMenu.
        menu.ok = Btn("ok", language, "OK", menu.backToMenu).gameObject;
        menu.back = Btn("back", language, "Back", menu.backToMenu).gameObject;

        var ep = Page("ep-choose", canvas).transform;
        menu.epChoose = ep.gameObject;
        // Episode 1 passes index 0 through a lambda. The ad variant calls startGameMustAd instead.
        Btn("btn-ep1", ep, "Episode 1", () => menu.startGame(0));
        Btn("btn-ep1-ad", ep, "Episode 1 (ad)", menu.startGameMustAd);
        Btn("btn-back", ep, "Back", menu.backToMenu);

        var team = Page("team", canvas).transform;
        menu.team = team.gameObject;
        var links = Add<TeamPanel>("TeamPanel", team);
        Btn("btn-fb", team, "Facebook", links.startGotoFB);
        Btn("btn-twitter", team, "Twitter", links.startOpenTwitter);
        Btn("btn-back", team, "Back", menu.backSupportUs);

        var card = Page("card", canvas).transform;
        menu.card = card.gameObject;
        Picture("card-image", card, "card");
        Btn("btn-back", card, "Back", menu.backSupportUs);

        var esc = Page("esc", canvas).transform;
        menu.esc = esc.gameObject;
        menu.no = Btn("btn-no", esc, "No", menu.backToMenu);

        // The no-sign page is also handed to WatchAd. Its OK, and the OK on the pay-failed page,
        // both call noSignOverSupportUs.
        var noSign = Page("no-sign", canvas).transform;
        menu.noSign = noSign.gameObject;
        Label("message", noSign, "No connection");
        Btn("btn-ok", noSign, "OK", menu.noSignOverSupportUs);

        var thanks = Page("thank-you", canvas).transform;
        // The chained assignment makes menu.thanYou and watchAd.thankYou the same object. Its
        // Close button hides it directly, without going through the menu.
        menu.thanYou = watchAd.thankYou = thanks.gameObject;
        watchAd.noSign = noSign.gameObject;
        Label("message", thanks, "Thank you");
        Btn("btn-close", thanks, "Close", () => thanks.gameObject.SetActive(false));
        menu.paySuccess = Page("pay-success", canvas).gameObject;
        Label("message", menu.paySuccess.transform, "Payment done");
        menu.payFailed = Page("pay-failed", canvas).gameObject;
        Label("message", menu.payFailed.transform, "Payment failed");
        Btn("btn-ok", menu.payFailed.transform, "OK", menu.noSignOverSupportUs);

        // One section per language, zh and then en. Each builds its own show and support pages, so
        // the support pages exist twice, once per language.
        menu.uiLanguageSectionz = new[]
        {
            Section(menu, removeAd, watchAd, language, canvas, "zh", SystemLanguage.ChineseTraditional),
            Section(menu, removeAd, watchAd, language, canvas, "en", SystemLanguage.English),
        };
    }

    /// <summary>
    /// The show page is nested under the language page, while the support page sits on the canvas.
    /// Only the Chinese button is stored as button1, and the two language buttons pass their names
    /// as strings.
    /// </summary>
    static UiLanguageSection Section(StartMenu menu, RemoveAd removeAd, WatchAd watchAd, Transform language, Transform canvas, string code, SystemLanguage lang)
    {
        var s = new UiLanguageSection { language = lang };
        s.show = Page(code + "-show", language);
        s.button1 = Btn("btn-chinese", s.show.transform, "中文", () => menu.setNowLanguage("ChineseTraditional"));
        Btn("btn-english", s.show.transform, "English", () => menu.setNowLanguage("English"));

        var support = Page(code + "-support", canvas).transform;
        s.sponsoredSupportUs = support.gameObject;
        // Both price labels start empty.
        s.pricez = new[] { Label("price-0", support, ""), Label("price-1", support, "") };
        s.removeAD = Obj("removeAD", support);
        // The remove-ad button buys supportUs[0], and its Text is fetched from the button's
        // children so the section can change the label.
        s.removeAdButtonText = Btn("btn-remove-ad", s.removeAD.transform, "Remove ads", () => removeAd.OnPurchaseClicked(removeAd.supportUs[0])).GetComponentInChildren<Text>();
        Btn("btn-watch-ad", support, "Watch an ad", watchAd.toWatchAd);
        Btn("btn-team", support, "Team", menu.openTeam);
        Btn("btn-card", support, "Card", menu.openCard);
        Btn("btn-donate", support, "Donate", menu.openDonte);
        Btn("btn-back", support, "Back", menu.backToMenu);
        // The donate page, a page of its own (openDonte hides the support page): its back button leaves it
        // for the support page.
        s.donte = Page(code + "-donate", canvas);
        Label("message", s.donte.transform, "Donate");
        // Btn wires backSupportUs, and the AddListener on the returned button adds a second
        // handler that hides this section's own donate page, captured through s.
        Btn("btn-back", s.donte.transform, "Back", menu.backSupportUs).onClick.AddListener(() => s.donte.SetActive(false));
        return s;
    }
}
