// What the scenes hold for the story: the dialogue boxes under ManyAvgManager (text, portraits, choice
// boxes), typewriter text boxes, and the episode's story objects (talk triggers, the radio, the letter,
// the ending page with its flow and buttons).
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
    // The three dialogue panels: big (shared), down (player 0), up (player 1). bigActive: the panel is
    // active when the scene starts, so that its Start hides the box before the first story.
    public static ManyAvgManager DialogueBoxes(Transform canvas, bool bigActive)
    {
        var manager = Add<ManyAvgManager>("ManyAvgManager", canvas);
        Set(manager, "big", DialoguePanel("avg-big", manager.transform, bigActive));
        Set(manager, "down", DialoguePanel("avg-down", manager.transform, false));
        Set(manager, "up", DialoguePanel("avg-up", manager.transform, false));
        return manager;
    }

    static AVGSystem DialoguePanel(string name, Transform parent, bool active)
    {
        var panel = Page(name, parent, active);
        var avg = panel.AddComponent<AVGSystem>();
        avg.AVGShower = panel;
        avg.NullImage = Blank("no-face");
        avg.LeftFace = Add<Image>("left-face", panel.transform);
        avg.RightFace = Add<Image>("right-face", panel.transform);
        avg.leftFace = avg.LeftFace.gameObject;
        avg.rightFace = avg.RightFace.gameObject;
        avg.talkBox = Picture("talk-box", panel.transform, "talk-box").gameObject;
        avg.PreeShower = Picture("press-e", avg.talkBox.transform, "press-e").gameObject;
        avg.spaceTimer.need = 0.2f;
        avg.aDALLETROEffectTextScript1 = Typewriter(panel, "talk-text");
        avg.talkBoxPool = avg.aDALLETROEffectTextScript1.aEffectTextShower.TextPool.gameObject;

        avg.chooseParent = Obj("choose", panel.transform);
        avg.chooseButtonPanelAnimator = States(avg.chooseParent, "chooseButtonShine");
        avg.chooseUI = States(Obj("choose-hint", avg.chooseParent.transform), "LR-shine", "SPACE");
        avg.choosed = Blank("choice-on");
        avg.notChoosed = Blank("choice-off");
        avg.showChoosez = new ChooseBox[2];
        for (int i = 0; i < 2; i++)
        {
            var box = Add<ChooseBox>("choice-" + (i + 1), avg.chooseParent.transform);
            box.image = box.gameObject.AddComponent<Image>();
            box.text = Label("Text", box.transform, "");
            avg.showChoosez[i] = box;
            // The pointer on a choice box chooses it (choose and upBoxChoose count from 1).
            int n = i + 1;
            var trigger = box.gameObject.AddComponent<EventTrigger>();
            trigger.triggers.Add(On(EventTriggerType.PointerDown, e => avg.choose(n)));
            trigger.triggers.Add(On(EventTriggerType.PointerUp, e => avg.upBoxChoose(n)));
        }
        return avg;
    }

    static EventTrigger.Entry On(EventTriggerType id, UnityEngine.Events.UnityAction<BaseEventData> call)
    {
        var entry = new EventTrigger.Entry { eventID = id };
        entry.callback.AddListener(call);
        return entry;
    }

    // A typewriter on the object: the effect script and the shower, whose characters are pooled copies
    // of one text object under a child of that name.
    public static BGWEffectTextScript1 Typewriter(GameObject on, string poolName)
    {
        var script = on.AddComponent<BGWEffectTextScript1>();
        var shower = on.AddComponent<EffectTextShower>();
        script.aEffectTextShower = shower;
        shower.setting = Resources.Load<TextShowSpeedSettingData>("text-show-speed");
        var pool = Obj(poolName, on.transform).AddComponent<EasyCreateDelete>();
        shower.flowLayoutGroup = pool.gameObject.AddComponent<RectTransform>();
        shower.TextPool = pool;
        var glyph = Obj("char", pool.transform);
        glyph.AddComponent<RectTransform>();
        glyph.AddComponent<Text>();
        glyph.SetActive(false);
        pool.original = glyph;
        return script;
    }

    // ---- the episode's story ----
    static void EpisodeStory(SmallScene room1, SmallScene room2, Transform canvas, GameSystem system, ManyAvgManager dialogue)
    {
        // room-1: the talk trigger by the window (its story over, the cobweb goes) and mother's photo
        // (talked to once).
        var trigger = Prop("intro-trigger", room1.transform, -6, "window", typeof(BoxCollider2D));
        Area(trigger);
        var talk = trigger.AddComponent<TalkTrigger>();
        talk.Talk = Story("story/intro");
        talk.talkPosition = Place("intro-spot", room1.transform, -4, -2);
        trigger.AddComponent<ForeverGameObject>();
        var over = trigger.AddComponent<TalkTrigger_TalkOverDelete>();
        over.aTalkTrigger = talk;
        over.aGameObject = Prop("cobweb", room1.transform, -7, "cobweb");

        var photo = Prop("photo", room1.transform, 4, "photo", typeof(BoxCollider2D), typeof(SurveyObject));
        Area(photo);
        var once = photo.AddComponent<SurveyObject_Talk>();
        once.Talk = Story("story/photo");
        once.nameGameObject = photo;

        // room-2: the ghoul starts its story on contact; the radio holds the long story; the trigger
        // at the iron door ends the episode.
        var ghoul = Prop("ghoul", room2.transform, -1, "ghoul", typeof(BoxCollider2D));
        ghoul.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
        ghoul.AddComponent<HitTo>().Talk = Story("story/ghoul");

        room2.transform.Find("clock").GetComponent<Animator>().AddState("ring", 1f, false, "tick");
        var radio = Prop("radio", room2.transform, 2, "radio", typeof(BoxCollider2D), typeof(SurveyObject));
        Area(radio);
        var radioTalk = radio.AddComponent<SurveyObject_Talk>();
        radioTalk.Talk = Story("story/radio");
        radioTalk.nameGameObject = radio;
        radioTalk.Once = false;

        var exit = Prop("exit-trigger", room2.transform, 4.5f, "iron-door-sign", typeof(BoxCollider2D));
        Area(exit);
        var exitTalk = exit.AddComponent<TalkTrigger>();
        exitTalk.Talk = Story("story/exit");
        exitTalk.goToTalkPosition = false;

        // The letter the radio story opens: its text is typed with the inline tags.
        var letter = Page("letter", canvas);
        letter.AddComponent<WordImporter>().Story = Story("story/letter");
        letter.GetComponent<WordImporter>().aBGWEffectTextScript1 = Typewriter(letter, "letter-text");

        // The ending page: it opens player 0's panel once (OneTalk), its flow, the title typed one letter
        // at a time, the credits scrolled with W/S, the buttons back to the menu and again.
        var ending = Page("ending", system.transform);
        ending.AddComponent<ForeverGameObject>();
        var endingTalk = ending.AddComponent<OneTalk>();
        endingTalk.aForeverGameObject = ending.GetComponent<ForeverGameObject>();
        endingTalk.aAVGSystem = dialogue.GetAVG(0);
        var sequence = Obj("ending-flow", ending.transform, typeof(flow));
        sequence.AddComponent<FlowImporter>().data = "play-sound,sounds/C1_door\nwait,1\ncall-up,snapToBlack";
        var title = ending.AddComponent<OneByOneTextShower>();
        title.ShowerTextUI = Label("the-end", ending.transform, "");
        title.TextToShow = "THE END";
        var credits = Obj("credits", ending.transform).AddComponent<LongText>();
        credits.Content = Label("content", credits.transform, "A game by the team.\nThanks for playing.").gameObject;
        var command = ending.AddComponent<NormalCommand>();
        Btn("btn-menu", ending.transform, "Menu", () => command.GoScene("menu"));
        Btn("btn-again", ending.transform, "Again", () => command.FlowScript("go,game1-into"));
    }

    // ---- the levels' story ----
    // The choose-door: either player at the 1P door, or both players together at the 2P door, start the
    // story that opens the new-game slot chooser.
    static void ChooseDoorStory(Level l)
    {
        var one = Thing(l, "door-1p", -4, 0, "door-1p").AddComponent<TalkTriggerMultiPlayer>();
        one.playerCheckers = new[] { Checker(one.transform, "door-1p-area") };
        one.needAreaSetPlayerCount = 1;
        one.Talk = Story("story/choose-1p");
        var two = Thing(l, "door-2p", 11.5f, 0, "door-2p").AddComponent<TalkTriggerTogetherPlayer>();
        two.playerChecker = Checker(two.transform, "door-2p-area");
        two.Talk = Story("story/choose-2p");

        var canvas = Obj("NewGameCanvas", null, typeof(Canvas)).transform;
        var handle = MenuHandle("new-game", canvas);
        handle.gameObject.SetActive(false);
        var slots = Page("slots", handle.transform, true);
        handle.First = slots;
        handle.StartPanel = Page("start-panel", handle.transform);
        handle.ContinueArea = Page("continue-area", handle.transform);
        handle.Options = Page("options", handle.transform);
        SlotList(slots, handle, MainMenu_Continue.Type.StartNewGame, MainMenu_Continue.BackDoing.goBackScene);
    }

    // The cabin: the note on the table gives and takes items, sets the chapter and saves.
    static void CabinStory(Level l)
    {
        var note = Thing(l, "note", 6, 0, "note").AddComponent<TalkTriggerMultiPlayer>();
        note.playerCheckers = new[] { Checker(note.transform, "note-area") };
        note.needAreaSetPlayerCount = 1;
        note.Talk = Story("story/cabin-note");
    }

    static PlayerChecker Checker(Transform parent, string name)
    {
        var area = Obj(name, parent);
        TriggerBox(area, 1.5f, 2, 0, 1);
        return area.AddComponent<PlayerChecker>();
    }

    static TextAsset Story(string path) { return Resources.Load<TextAsset>(path); }

    // A trigger box the player walks into.
    static void Area(GameObject go)
    {
        var box = go.GetComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(1, 2);
    }
}
