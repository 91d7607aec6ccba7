/*
 * Checks the menu scene: the skin store and its prefs, buying a start distance, the run button
 * with its skip and scene load, and the tutorial button. It also covers the falling marshmallow
 * animation, the single kept AudioPlayer and ad banner, Escape, the work page link and the test
 * tools panel. Saved writes the prefs a test needs before StartAtMenu, because the menu reads them
 * when it starts. ToggleOf, Usable and Marsh read back toggle state, interactability and the shown
 * skin. Tests that leave the menu register empty scene builders for main and tutorial, so those
 * loads have a target.
 */
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu's store, start distance, run button, menu animation, sound, banner and test tools.</summary>
public class MenuTests : GameTest
{
    /// <summary>Saved prefs as an earlier play left them: coins, best score, owned skins (0 to 6), the chosen one.</summary>
    void Saved(int coin, int highScore = 0, string owned = "1000000", int chosen = 0, bool tutorial = false)
    {
        // owned holds one character per skin 0 to 6; after buying skin 4 the buy test reads back
        // 1000100. chosen is saved as playerMarshIndex.
        PlayerPrefs.path = prefsPath;
        PlayerPrefs.SetInt("coin", coin);
        PlayerPrefs.SetInt("highScore", highScore);
        PlayerPrefs.SetString("playerMarshmallow", owned);
        PlayerPrefs.SetInt("playerMarshIndex", chosen);
        PlayerPrefsX.SetBool("isTutorial", tutorial);
        PlayerPrefs.Save();
    }

    static Toggle ToggleOf(string name) => Find(name).GetComponent<Toggle>();
    static bool Usable(string name) => Find(name).GetComponent<Selectable>().interactable;
    /// <summary>
    /// The shown skin is the first child under mcMarshTra.
    /// </summary>
    static string Marsh() => GlobalValues.mcMarshTra.GetChild(0).name;

    [Fact]
    public void StoreShowsSkinsOwnedWhiteChosenOnUnownedBlackAndUnaffordableOff()
    {
        // With 1000 coins, skins 0, 1 and 3 owned and 3 chosen: owned units lose their price and
        // Buy button, the chosen image is white, and unowned images are black.
        Saved(coin: 1000, owned: "1101000", chosen: 3);
        StartAtMenu();
        Assert.Equal(new[] { "LEOPARD", "HOUSE", "ELEPHANT", "CIVET CAT", "GOLD", "ANGEL" }, Enumerable.Range(1, 6).Select(k => TextOf("Name_" + k)));
        Assert.Equal("4000", TextOf("Price_2"));
        Assert.Null(Engine.Find("Price_1"));
        Assert.Null(Engine.Find("Buy_3"));
        Assert.Equal(GlobalValues.WHITE_COLOR, Find("ImgMarsh_3").GetComponent<Image>().color);
        Assert.True(ToggleOf("Toggle_3").isOn && Usable("Toggle_3") && Usable("Toggle_1"));
        // Unowned skin 2 can't be chosen, and Buy_2 is off because its 4000 price exceeds 1000
        // coins; Buy_4 stays usable.
        Assert.False(ToggleOf("Toggle_1").isOn || ToggleOf("Toggle_default").isOn || Usable("Toggle_2"));
        Assert.Equal(GlobalValues.BLACK_COLOR, Find("ImgMarsh_2").GetComponent<Image>().color);
        Assert.False(Usable("Buy_2"));
        Assert.True(Usable("Buy_4"));
        Assert.Equal(3, GlobalValues.playerMarshIndex);
        Assert.Equal("Marsh_3", Marsh());
    }

    [Fact]
    public void BuyPaysSelectsSavesAndTurnsOffWhatIsNowUnaffordable()
    {
        // Skin 4 costs 500, so 550 coins drop to 50 and the skin is chosen and saved at once.
        Saved(coin: 550);
        StartAtMenu();
        Run("click Buy_4");
        Assert.Equal(50, GlobalValues.coin);
        Assert.Equal("50", TextOf("CoinText"));
        Assert.Equal("Marsh_4", Marsh());
        Assert.True(ToggleOf("Toggle_4").isOn && Usable("Toggle_4"));
        Assert.False(ToggleOf("Toggle_default").isOn);
        Assert.Null(Engine.Find("Buy_4"));
        // At 50 coins, Buy_1 (500) and BtnInitScore (100 in the start distance test) are off.
        Assert.False(Usable("Buy_1"));
        Assert.False(Usable("BtnInitScore"));
        PlayerPrefs.path = prefsPath;
        Assert.Equal(4, PlayerPrefs.GetInt("playerMarshIndex"));
        // The owned string gains a 1 at index 4.
        Assert.Equal("1000100", PlayerPrefs.GetString("playerMarshmallow"));
    }

    [Fact]
    public void BuyShortOfCoinsLogsAndChangesNothing()
    {
        // Buy_1 costs 500, so at 400 coins the click has no effect. Sending onBtnbuy straight to
        // SellUnit_1 reaches the handler, which logs and leaves coins, choice and ownership as
        // they were.
        Saved(coin: 400);
        StartAtMenu();
        Run("click Buy_1");
        Run("send SellUnit_1 onBtnbuy");
        Assert.True(Logged("must has enough coin"));
        Assert.Equal(400, GlobalValues.coin);
        Assert.Equal(0, GlobalValues.playerMarshIndex);
        Assert.False(GlobalValues.playerMarshmallow[1]);
        Assert.Equal("Marsh_0", Marsh());
    }

    [Fact]
    public void ChoosingAnOwnedSkinOrTheDefaultSavesAndSwitches()
    {
        Saved(coin: 0, owned: "1101000", chosen: 3);
        StartAtMenu();
        // Choosing a toggle switches the shown skin at once; Toggle_default picks skin 0 and saves
        // 0.
        Run("click Toggle_1");
        Assert.Equal("Marsh_1", Marsh());
        Assert.Equal(1, GlobalValues.playerMarshIndex);
        Run("click Toggle_default");
        Assert.Equal("Marsh_0", Marsh());
        PlayerPrefs.path = prefsPath;
        Assert.Equal(0, PlayerPrefs.GetInt("playerMarshIndex"));
    }

    [Fact]
    public void StartDistanceIsBoughtWithinTheBestScoreAndReset()
    {
        // With a best of 150 and 300 coins, one purchase sets initScore to 100 for 100 coins.
        Saved(coin: 300, highScore: 150);
        StartAtMenu();
        Run("click BtnInitScore");
        Assert.Equal(100, GlobalValues.initScore);
        Assert.Equal("100M", TextOf("InitScoreText"));
        Assert.Equal(200, GlobalValues.coin);
        // A second 100 would pass the best of 150, so it is refused: initScore and coins stay, and
        // InitScoreText's animator holds only the one start trigger.
        Run("click BtnInitScore");
        Assert.Equal(100, GlobalValues.initScore);
        Assert.Equal(200, GlobalValues.coin);
        Assert.Equal(new[] { "start" }, Find("InitScoreText").GetComponent<Animator>().triggers);
        // Reloading the menu still shows 100M, so the bought distance outlives the scene.
        Application.LoadLevel("menu");
        Run("frames 1");
        Assert.Equal("100M", TextOf("InitScoreText"));
        // BtnReInitScore puts the distance back to 0.
        Run("click BtnReInitScore");
        Assert.Equal(0, GlobalValues.initScore);
        Assert.Equal("0M", TextOf("InitScoreText"));
    }

    [Fact]
    public void RunFadesTheMenuShowsSkipAndTheClipLoadsMainOnceSkipped()
    {
        StartAtMenu();
        // Empty builders for scenes 2 and 3 give the later load of main a target.
        Engine.RegisterScene(2, "main", () => { });
        Engine.RegisterScene(3, "tutorial", () => { });
        // The afro is switched to 2 so the skip can be seen putting it back to 0; with no saved
        // prefs, isTutorial is true.
        GlobalFuncs.SwitchMCAfro(2);
        Assert.True(GlobalValues.isTutorial);
        // 30 frames into BtnRun, the game BGM plays, the menu canvas is mid-fade with raycasts
        // blocked, menu animation is off and BtnSkipTutorial is not yet shown.
        Run("click BtnRun", "frames 30");
        Assert.Equal(GlobalValues.AUDIO_BGM_GAME, AudioPlayer.instance.audioCtrl[GlobalValues.AUDIO_BGM_INDEX].clip.name);
        CanvasGroup menu = Find("Canvas").GetComponent<CanvasGroup>();
        Assert.False(menu.blocksRaycasts);
        Assert.InRange(menu.alpha, 0.1f, 0.9f);
        Assert.False(GlobalValues.isMenuAnime);
        Assert.Null(Engine.Find("BtnSkipTutorial"));
        // By 61 frames the skip is shown. Clicking it ends the fade at alpha 0, triggers start on
        // MC, resets the afro and isNoDie, and saves isTutorial false; 121 frames later main is
        // loaded.
        Run("frames 31", "click BtnSkipTutorial");
        Assert.Equal(0f, menu.alpha);
        Assert.Contains("start", Find("MC").GetComponent<Animator>().triggers);
        Assert.Equal("Afro_0", GlobalValues.mcAfroTra.GetChild(0).name);
        Assert.False(GlobalValues.isNoDie);
        PlayerPrefs.path = prefsPath;
        Assert.False(PlayerPrefsX.GetBool("isTutorial"));
        Run("frames 121");
        Assert.Equal("main", Application.loadedLevelName);
    }

    [Fact]
    public void TutorialRunTurnsTheTutorialOnAndLoadsIt()
    {
        Saved(coin: 0);
        StartAtMenu();
        Engine.RegisterScene(2, "main", () => { });
        Engine.RegisterScene(3, "tutorial", () => { });
        // 200 frames cover the fade and the load of tutorial.
        Run("click BtnTutorial", "frames 200");
        Assert.Equal("tutorial", Application.loadedLevelName);
        Assert.True(GlobalValues.isNowInTutorial);
    }

    [Fact]
    public void FallingMarshmallowChangesEveryMenuAnimeTimeUntilCleared()
    {
        StartAtMenu();
        Animator fall = Find("FallMarsh").GetComponent<Animator>();
        // In 600 frames one trigger fires; 1800 more bring four in all, one per 600 frames. Each
        // is start1 or start2, and the sprite is one of three skins.
        Run("frames 600");
        Assert.Single(fall.triggers);
        Run("frames 1800");
        Assert.Equal(4, fall.triggers.Count);
        Assert.All(fall.triggers, t => Assert.Contains(t, new[] { "start1", "start2" }));
        Assert.Contains(Find("FallMarshSprite").GetComponent<SpriteRenderer>().sprite.name, new[] { "Marsh_0", "Marsh_7", "Marsh_8" });
        // Clearing isMenuAnime stops new triggers: 1200 more frames add none.
        GlobalValues.isMenuAnime = false;
        Run("frames 1200");
        Assert.Equal(4, fall.triggers.Count);
    }

    [Fact]
    public void OneAudioPlayerIsKeptAndPlaysStopsAndSetsItsChannels()
    {
        StartAtMenu();
        // Exactly one object in the scene carries an AudioPlayer, and its BGM channel loops the
        // menu clip.
        Assert.Single(Engine.All(), o => o.GetComponent<AudioPlayer>() != null);
        AudioSource[] channels = AudioPlayer.instance.audioCtrl;
        Assert.True(channels[GlobalValues.AUDIO_BGM_INDEX].isPlaying && channels[GlobalValues.AUDIO_BGM_INDEX].loop);
        Assert.Equal(GlobalValues.AUDIO_BGM_MENU, channels[GlobalValues.AUDIO_BGM_INDEX].clip.name);
        // audioPlay sent to MC plays the coin sound on the SND channel without looping; audioStop
        // with 1 stops that same channel.
        Run("send MC audioPlay GlobalValues.AUDIO_SND_COIN");
        Assert.True(channels[GlobalValues.AUDIO_SND_INDEX].isPlaying && !channels[GlobalValues.AUDIO_SND_INDEX].loop);
        Run("send MC audioStop 1");
        Assert.False(channels[GlobalValues.AUDIO_SND_INDEX].isPlaying);
        // A button click plays the click clip on SND_INDEX3.
        Run("click BtnReInitScore");
        Assert.Equal(GlobalValues.AUDIO_SND_CLICK, channels[GlobalValues.AUDIO_SND_INDEX3].clip.name);
        Assert.True(channels[GlobalValues.AUDIO_SND_INDEX3].isPlaying);
        // The setters address channels by index, and setMuteAll reaches every channel.
        AudioPlayer.instance.setVolume(2, 0.5f);
        AudioPlayer.instance.setMuteAll(true);
        AudioPlayer.instance.setPitch(0, 1.3f);
        Assert.Equal(0.5f, channels[2].volume);
        Assert.All(channels, c => Assert.True(c.mute));
        Assert.Equal(1.3f, channels[0].pitch);
    }

    [Fact]
    public void OneBannerIsKeptWithTheConfiguredIds()
    {
        // banners is counted before the start; after a menu reload there is still one ADBanner
        // object, and exactly one banner was requested, with the configured ids.
        int before = AdMob.banners.Count;
        StartAtMenu();
        Application.LoadLevel("menu");
        Run("frames 2");
        Assert.Single(Engine.All(), o => o.GetComponent<ADBanner>() != null);
        Assert.Equal(before + 1, AdMob.banners.Count);
        Assert.Contains("SmartBanner banner at BottomCenter (YOUR_ADMOB_BANNER_ID_IOS, YOUR_ADMOB_BANNER_ID_ANDROID)", AdMob.banners.Last());
    }

    [Fact]
    public void EscapeQuitsFromAKeptObjectAndTheWorkPageOpens()
    {
        Saved(coin: 0);
        StartAtMenu();
        Engine.RegisterScene(2, "main", () => { });
        // BtnAkaibaito opens WORK_PAGE_ANDROID and nothing else.
        Run("click BtnAkaibaito");
        Assert.Equal(new[] { GlobalValues.WORK_PAGE_ANDROID }, Application.openedUrls);
        Run("click BtnRun", "frames 200");
        Assert.Equal("main", Application.loadedLevelName);
        // AlwaysBeHere and DontDestroy survive the load of main, and Escape there requests quit.
        Assert.NotNull(Find("AlwaysBeHere"));
        Assert.NotNull(Find("DontDestroy"));
        Run("key Escape", "frames 1");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void TestToolsSetLevelLifeMoneyClearDataAndHideThePanel()
    {
        // isTest is set before the menu starts; without it the next test finds no tools.
        GlobalValues.isTest = true;
        StartAtMenu();
        // The non-numeric four leaves INIT_LEVEL at the 4 set just before.
        Run("send InputLevel onSubmit 4", "send InputLevel onSubmit four", "send InputLife onSubmit 3");
        Assert.Equal(4, GlobalValues.INIT_LEVEL);
        Assert.Equal(3, GlobalValues.INIT_LIFE);
        // BtnGetMoney gives 500 coins, which makes Buy_1 usable.
        Run("click BtnGetMoney", "frames 1");
        Assert.Equal("500", TextOf("CoinText"));
        Assert.True(Usable("Buy_1"));
        // BtnClearData deletes the saved coin key, and BtnSetOff hides TestPanel.
        Run("click BtnClearData");
        Assert.False(PlayerPrefs.HasKey("coin"));
        Run("click BtnSetOff");
        Assert.Null(Engine.Find("TestPanel"));
    }

    [Fact]
    public void TestToolsRemoveThemselvesOutsideATest()
    {
        // Outside a test none of the five tools is found.
        StartAtMenu();
        foreach (string tool in new[] { "InputLevel", "InputLife", "BtnGetMoney", "BtnClearData", "BtnSetOff" })
            Assert.Null(Engine.Find(tool, false));
    }
}
