// Scene "menu": the character, the store, the run button and the menu's helpers.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void BuildMenu()
    {
        Transform character = Make("MC").transform;
        var (body, marsh, afro) = Player(character);
        Transform canvas = Ui("Canvas", null).transform;
        GameObject coin = Label("CoinText", canvas);
        GameObject best = Label("HighScoreText", canvas);
        GameObject best2 = Label("HighScoreText2", canvas);
        MenuInit menu = Make("MenuInit").AddComponent<MenuInit>();
        menu.mcBodyTra = body;
        menu.mcMarshTra = marsh;
        menu.mcAfroTra = afro;
        menu.coinText = coin;
        menu.highScoreText = best;
        menu.highScoreText2 = best2;

        GameObject start = Btn("BtnStart", canvas, null, false);
        GameObject store = Btn("BtnStore", canvas, null, false);
        MainHome home = Make("MainHome").AddComponent<MainHome>();
        home.startBtn = start;
        home.storeBtn = store;
        home.fadePanel = Ui("FadePanel", canvas, typeof(Image));
        home.fadePanel.SetActive(false);
        home.musicName = "GlobalValues.AUDIO_BGM_MENU";
        BtnStart run = start.AddComponent<BtnStart>();
        run.isMenuBtnStart = true;
        run.fadePanel = home.fadePanel;
        run.musicName = GlobalValues.AUDIO_BGM_GAME;
        start.GetComponent<Button>().onClick.AddPersistentListener(run.onBtn);
        BuildMenuParts(character.gameObject, canvas);
    }

    /// <summary>
    /// The store, the run buttons and their skip button, the falling marshmallow, the kept helpers
    /// and the test tools. The whole Canvas is the menu that BtnRun fades; the skip button has its own.
    /// </summary>
    static void BuildMenuParts(GameObject character, Transform canvas)
    {
        canvas.gameObject.AddComponent<CanvasGroup>();
        // The falling marshmallow picks marshmallow 7 and above, so the menu's pool holds two more.
        Transform pool = Engine.Find("MarshObjPool").transform;
        for (int i = 7; i < 9; i++) SpriteObj("Marsh_" + i, Make("MarshPool_" + i, pool).transform).SetActive(false);

        Transform store = Ui("Store", canvas).transform;
        GameObject initScore = Btn("BtnInitScore", store);
        BtnInitScore init = initScore.AddComponent<BtnInitScore>();
        init.initScoreText = Label("InitScoreText", store, "0M");
        init.initScoreText.AddComponent<Animator>();
        initScore.GetComponent<Button>().onClick.AddPersistentListener(init.onBtn);
        ClickSound(initScore);
        GameObject reInit = Btn("BtnReInitScore", store);
        reInit.GetComponent<Button>().onClick.AddPersistentListener(reInit.AddComponent<BtnReInitScore>().onBtn);
        // The reset also writes "0M" into the text, as a Text.text call set in the inspector would.
        reInit.GetComponent<Button>().onClick.AddPersistentListener(() => init.initScoreText.GetComponent<Text>().text = "0M");
        ClickSound(reInit);

        // Toggle_default (skin 0) is built before the rows, so it wakes first; it starts on.
        GameObject defaultToggle = Ui("Toggle_default", store, typeof(Toggle));
        defaultToggle.GetComponent<Toggle>().isOn = true;
        SellUnit defaultUnit = defaultToggle.AddComponent<SellUnit>();
        defaultToggle.GetComponent<Toggle>().onValueChanged.AddPersistentListener(on => defaultUnit.onBtnChoose());
        // Row k-1 of the group sells skin k.
        Transform list = Ui("StoreList", store).transform;
        list.gameObject.AddComponent<StoreGroupData>();
        init.listTra = list;
        for (int k = 1; k < 7; k++)
        {
            Transform row = Ui("SellUnit_" + k, list, typeof(Image)).transform;
            SellUnit unit = row.gameObject.AddComponent<SellUnit>();
            unit.toggleObj = Ui("Toggle_" + k, row, typeof(Toggle));
            Toggle toggle = unit.toggleObj.GetComponent<Toggle>();
            toggle.interactable = false;
            toggle.onValueChanged.AddPersistentListener(on => unit.onBtnChoose());
            unit.btnBuyObj = Btn("Buy_" + k, row, unit.onBtnbuy);
            unit.nameObj = Label("Name_" + k, row);
            unit.imgMarshObj = Ui("ImgMarsh_" + k, row, typeof(Image));
            unit.imgMarshObj.GetComponent<Image>().sprite = new Sprite("Marsh_" + k);
            unit.textCoinObj = Label("Price_" + k, row);
            unit.imgCoinFrameObj = Ui("CoinFrame_" + k, row, typeof(Image));
            unit.defalutToogle = defaultToggle;
            unit.btnInitScore = initScore;
        }

        // The run buttons fade the menu, then show the skip button and start the character's clip.
        GameObject skip = Btn("BtnSkipTutorial", Ui("SkipCanvas", null).transform);
        skip.GetComponent<Button>().onClick.AddPersistentListener(skip.AddComponent<BtnSkipTutorial>().onBtn);
        skip.SetActive(false);
        foreach (bool tutorial in new[] { false, true })
        {
            GameObject button = Btn(tutorial ? "BtnTutorial" : "BtnRun", canvas);
            BtnRun run = button.AddComponent<BtnRun>();
            run.menuObj = canvas.gameObject;
            run.menuMCAnimationObj = character;
            run.musicName = "GlobalValues.AUDIO_BGM_GAME";
            run.btnSkip = skip;
            run.isBtnTutorial = tutorial;
            button.GetComponent<Button>().onClick.AddPersistentListener(run.onBtn);
            ClickSound(button);
        }
        // The character's "start" clip runs two seconds; its end event changes the scene.
        character.AddComponent<AnimeScriptCtrl>();
        character.AddComponent<Animator>().AddClipAction("start", () =>
            LeanTween.value(character, t => { }, 0, 1, 2f).setOnComplete(() => character.SendMessage("changeScene", "main")));

        GameObject fall = Make("FallMarsh", null, typeof(Animator));
        fall.AddComponent<FallMarshTimeCount>().marshObj = SpriteObj("FallMarshSprite", fall.transform);

        Make("ADBanner").AddComponent<ADBanner>();
        Make("AlwaysBeHere").AddComponent<AlwaysBeHere>();
        Make("DontDestroy").AddComponent<DontDestroy>();
        GameObject work = Btn("BtnAkaibaito", canvas);
        work.GetComponent<Button>().onClick.AddPersistentListener(work.AddComponent<BtnAkaibaito>().onBtn);
        ClickSound(work);

        // Test tools: each removes itself outside GlobalValues.isTest; the inputs get their text by onSubmit.
        Transform tools = Ui("TestPanel", canvas).transform;
        Ui("InputLevel", tools, typeof(Image)).AddComponent<InputLevel>();
        Ui("InputLife", tools, typeof(Image)).AddComponent<InputLife>();
        GameObject money = Btn("BtnGetMoney", tools);
        money.GetComponent<Button>().onClick.AddPersistentListener(money.AddComponent<BtnGetMoney>().onBtn);
        GameObject clear = Btn("BtnClearData", tools);
        clear.GetComponent<Button>().onClick.AddPersistentListener(clear.AddComponent<BtnClearData>().onBtn);
        GameObject off = Btn("BtnSetOff", tools);
        off.GetComponent<Button>().onClick.AddPersistentListener(off.AddComponent<BtnSetOff>().onBtn);
    }

    /// <summary>A BtnAudio on the button: its click sound.</summary>
    static void ClickSound(GameObject button)
    {
        BtnAudio sound = button.AddComponent<BtnAudio>();
        sound.musicName = "GlobalValues.AUDIO_SND_CLICK";
        button.GetComponent<Button>().onClick.AddPersistentListener(sound.onBtn);
    }
}
