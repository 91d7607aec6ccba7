/*
 * Checks the tutorial scene: how the menu enters it, its lesson panels and clips, coins kept apart
 * from saved coins, its end and the load of main. It also covers game over, replaying it from the
 * menu, continues and a cold start. StartAtTutorial saves only a skin, so isTutorial stays unsaved
 * and BtnStart loads the tutorial. PastFirstLesson waits out the first lesson, and Take waits for
 * MC to move with the food present, then hits it. Shown, Channel and Slider read panel visibility,
 * an audio channel and a slider value.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The tutorial scene, its lesson panels, their clips and its end.</summary>
public class TutorialTests : GameTest
{
    /// <summary>A first run (no saved isTutorial): the menu's BtnStart loads the tutorial.</summary>
    void StartAtTutorial(int skin = 0)
    {
        // isTutorial is left unsaved, which is what sends BtnStart to the tutorial; StartAtRun
        // saves it false instead.
        PlayerPrefs.path = prefsPath;
        PlayerPrefs.SetInt("playerMarshIndex", skin);
        PlayerPrefs.Save();
        StartAtMenu();
        Run("click BtnStart", "frames 62");
        Assert.Equal("tutorial", Application.loadedLevelName);
    }

    /// <summary>Plays the first lesson (avoid) through: the run goes on at the coin level.</summary>
    void PastFirstLesson() => Run("frames 240");

    /// <summary>Plays on until the character runs again with that food on the course, then takes it.</summary>
    void Take(string food)
    {
        // Steps one frame at a time, at most 900, until MC runs and the food is found. The
        // discarded Find(food) checks the food is there before it is hit, since the loop can also
        // end on its limit.
        for (int i = 0; i < 900 && (GlobalValues.isMCStop || Engine.Find(food) == null); i++) Run("frames 1");
        Find(food);
        Run("hit " + food);
    }

    static bool Shown(GameObject panel) => panel.activeInHierarchy;
    static AudioSource Channel(int i) => GlobalValues.audioPlayerObj.GetComponent<AudioPlayer>().audioCtrl[i];
    static float Slider(GameObject slider) => slider.GetComponent<Slider>().value;

    [Fact]
    public void MenuStartEntersTheTutorialWithItsLivesAndSkinAndKeepsItsCoinsApart()
    {
        StartAtTutorial(1);
        Assert.True(GlobalValues.isNowInTutorial);
        Assert.Equal(Find("MC").transform, GlobalValues.MCTra);
        Assert.Equal(Find("TutorialTimeCount"), GlobalValues.timeCountObj);
        Assert.Equal(new[] { "change direction", "GetCoinPanel", "GetGoldAfroPanel", "AvoidPanel", "AfroPanel", "GoPanel" },
            new[] { GlobalValues.avoidCliffPannel, GlobalValues.getCoinPannel, GlobalValues.getGoldAfroPannel, GlobalValues.avoidPannel, GlobalValues.afroPannel, GlobalValues.goPannel }.Select(p => p.name));
        // The tutorial starts with 1000 lives and, with skin 1, bgChangeSpeed 6 as in the run.
        Assert.Equal((0, 1, 1000), (GlobalValues.score, GlobalValues.level, GlobalValues.life));
        Assert.Equal(("0", "0", "1000"), (TextOf("ScoreText"), TextOf("CoinText"), TextOf("LifeText")));
        Assert.Equal(6f, GlobalValues.bgChangeSpeed);
        Assert.Equal("Marsh_1", GlobalValues.mcMarshTra.GetChild(0).name);
        PastFirstLesson();
        // Food_1 and Food_3 give 101 tutorial coins, while coin stays 0 and no coin pref is saved.
        Take("Food_1");
        Run("hit Food_3");
        Assert.Equal((101, 0), (GlobalValues.tutorialCoin, GlobalValues.coin));
        Assert.Equal("101", TextOf("CoinText"));
        PlayerPrefs.path = prefsPath;
        Assert.False(PlayerPrefs.HasKey("coin"));
    }

    [Fact]
    public void LessonPanelsShowOnTheirLevelAndTheCliffOnlyWhileMoving()
    {
        StartAtTutorial();
        PastFirstLesson();
        // Hitting Wall_0 while paused shows no cliff panel; after resuming, the same hit does.
        Run("click BtnStop", "hit Wall_0", "click BtnPlayAgain");
        Assert.False(Shown(GlobalValues.avoidCliffPannel));
        Run("hit Wall_0");
        Assert.True(Shown(GlobalValues.avoidCliffPannel));
        Take("Food_1");
        Assert.True(Shown(GlobalValues.getCoinPannel));
        // Food_4 shows the gold afro panel, whose clip also stops the gold timer.
        Take("Food_4");
        Assert.True(Shown(GlobalValues.getGoldAfroPannel));
        // The panel's clip stops the background too; with it moving the gold timer still holds.
        float gold = Slider(GlobalValues.GoldAfroTimeSliderObj);
        GlobalValues.isBgStop = false;
        Run("frames 30");
        Assert.Equal(gold, Slider(GlobalValues.GoldAfroTimeSliderObj));
        // The first Food_0 shows afroPanel and ends the tutorial; a second Food_0 doesn't show it
        // again.
        Take("Food_0");
        Assert.True(Shown(GlobalValues.afroPannel) && GlobalValues.isEndTutorial);
        Take("Food_0");
        Assert.False(Shown(GlobalValues.afroPannel));
    }

    [Fact]
    public void LessonClipsStopAndGoSwapPicturesRaiseTheLevelOnceStartPowerUpsAndPlaySound()
    {
        StartAtTutorial();
        // On the first frame MC and background are stopped for the first clip, which shows
        // TutorialMarsh and, 60 frames later, TutorialRock.
        Run("frames 1");
        Assert.True(GlobalValues.isMCStop && GlobalValues.isBgStop);
        Assert.True(Find("TutorialMarsh").activeSelf && Engine.Find("TutorialRock") == null);
        Run("frames 60");
        Assert.True(Find("TutorialRock").activeSelf && Engine.Find("TutorialMarsh") == null);
        // 180 frames later both move again, the avoid panel is gone, and the level is 2.
        Run("frames 180");
        Assert.False(GlobalValues.isMCStop || GlobalValues.isBgStop || Shown(GlobalValues.avoidPannel));
        Assert.Equal(2, GlobalValues.level);
        // Wall_0 stops MC but not the background and plays the click sound.
        Run("hit Wall_0");
        Assert.True(GlobalValues.isMCStop && !GlobalValues.isBgStop);
        Assert.Equal(GlobalValues.AUDIO_SND_CLICK, Channel(GlobalValues.AUDIO_SND_INDEX).clip.name);
        Take("Food_1");
        // An extra addLevel sent to GetCoinPanel still leaves the level at 3, one above 2.
        Run("frames 1", "send GetCoinPanel addLevel", "frames 130");
        Assert.Equal(3, GlobalValues.level);
        Take("Food_4");
        // 130 frames after Food_4 the gold afro runs and its slider falls; 700 frames later it is
        // over.
        Run("frames 130");
        float gold = Slider(GlobalValues.GoldAfroTimeSliderObj);
        Run("frames 30");
        Assert.True(GlobalValues.isGoldAfro && Slider(GlobalValues.GoldAfroTimeSliderObj) < gold);
        Run("frames 700");
        Assert.False(GlobalValues.isGoldAfro);
        // Food_0 starts no-die with its own falling slider, and the level reaches 4.
        Take("Food_0");
        Run("frames 130");
        float noDie = Slider(GlobalValues.noDieTimeSliderObj);
        Run("frames 30");
        Assert.True(GlobalValues.isNoDie && Slider(GlobalValues.noDieTimeSliderObj) < noDie);
        Assert.Equal(4, GlobalValues.level);
        // The go panel shows between 230 and 270 frames later, with the result BGM not looping and
        // SND_INDEX3 silent.
        Run("frames 230");
        Assert.False(Shown(GlobalValues.goPannel));
        Run("frames 40");
        Assert.True(Shown(GlobalValues.goPannel));
        Assert.Equal("audio_bgm_result_001", Channel(GlobalValues.AUDIO_BGM_INDEX).clip.name);
        Assert.False(Channel(GlobalValues.AUDIO_BGM_INDEX).loop || Channel(GlobalValues.AUDIO_SND_INDEX3).isPlaying);
    }

    [Fact]
    public void TimeUpPutsTheAfroBackSavesTheTutorialDoneAndGoLoadsTheRun()
    {
        // The menu's InputLevel test tool sets the starting level: the last lesson level.
        GlobalValues.INIT_LEVEL = 4;
        // With INIT_LEVEL 4, the tutorial opens on the Food_4 lesson.
        StartAtTutorial();
        // Food_4 switches the afro to 1. The go panel shows between 530 and 550 frames later, with
        // the afro back at 0 and isTutorial false both set and saved.
        Run("hit Food_4");
        Assert.Equal("Afro_1", GlobalValues.mcAfroTra.GetChild(0).name);
        Run("frames 530");
        Assert.False(Shown(GlobalValues.goPannel));
        Run("frames 20");
        Assert.True(Shown(GlobalValues.goPannel));
        Assert.Equal("Afro_0", GlobalValues.mcAfroTra.GetChild(0).name);
        Assert.False(GlobalValues.isTutorial);
        PlayerPrefs.path = prefsPath;
        Assert.False(PlayerPrefsX.GetBool("isTutorial"));
        // BtnGo loads main within one frame, leaving the tutorial with changeTime 2 and one life.
        Run("click BtnGo", "frames 1");
        Assert.Equal("main", Application.loadedLevelName);
        Assert.False(GlobalValues.isNowInTutorial);
        Assert.Equal((2, 1), (GlobalValues.changeTime, GlobalValues.life));
    }

    [Fact]
    public void GameOverInTheTutorialGoesBackToTheMenu()
    {
        // One tutorial life makes a single Solid_0 hit end the game; no continue is offered, and
        // the next frame loads menu.
        GlobalValues.INIT_TUTORIAL_LIFE = 1;
        StartAtTutorial();
        PastFirstLesson();
        Run("hit Solid_0");
        Assert.True(GlobalValues.isGameOver);
        Assert.True(Find("GameOver").activeSelf);
        Assert.Null(Engine.Find("ContinuePanel"));
        Run("frames 1");
        Assert.Equal("menu", Application.loadedLevelName);
    }

    [Fact]
    public void TheTutorialButtonReplaysTheLessonsAndTheMenuAfterwardsPaysWithSavedCoins()
    {
        // Even with isTutorial saved false and 1000 coins, BtnTutorial loads the tutorial. With
        // one life, the Wall_0 hit shows the cliff panel and then leads to menu. There Buy_1 takes
        // 500 of the saved 1000, with tutorial coins playing no part, and FallMarsh fires once in
        // 600 frames, so the menu animation runs again.
        GlobalValues.INIT_TUTORIAL_LIFE = 1;
        PlayerPrefs.path = prefsPath;
        PlayerPrefs.SetInt("coin", 1000);
        PlayerPrefsX.SetBool("isTutorial", false);
        PlayerPrefs.Save();
        StartAtMenu();
        Run("click BtnTutorial", "frames 200");
        Assert.Equal("tutorial", Application.loadedLevelName);
        PastFirstLesson();
        Run("hit Wall_0");
        Assert.True(Shown(GlobalValues.avoidCliffPannel));
        Run("frames 1");
        Assert.Equal("menu", Application.loadedLevelName);
        Run("click Buy_1", "frames 600");
        Assert.Equal("500", TextOf("CoinText"));
        Assert.Single(Find("FallMarsh").GetComponent<Animator>().triggers);
        PlayerPrefs.path = prefsPath;
        Assert.Equal(500, PlayerPrefs.GetInt("coin"));
    }

    [Fact]
    public void AContinueWithinTheLimitKeepsLevelAndScoreAndTheNextResetsThem()
    {
        StartAtMenu();
        (GlobalValues.isBtnContune, GlobalValues.level, GlobalValues.score) = (true, 3, 7);
        // isBtnContune, set with level 3 and score 7 before BtnStart, makes the tutorial keep
        // them; continueTime becomes 1 and the flag is cleared.
        Run("click BtnStart", "frames 62");
        Assert.Equal((3, 7, 1, false), (GlobalValues.level, GlobalValues.score, GlobalValues.continueTime, GlobalValues.isBtnContune));
        Assert.Equal("7", TextOf("ScoreText"));
        // With continueTime already 1, a second continue is not kept: after pause, menu and
        // BtnStart, the tutorial starts at level 1, score 0 and continueTime 0.
        GlobalValues.isBtnContune = true;
        Run("click BtnStop", "click BtnStart", "frames 200", "click BtnStart", "frames 62");
        Assert.Equal("tutorial", Application.loadedLevelName);
        Assert.Equal((1, 0, 0, false), (GlobalValues.level, GlobalValues.score, GlobalValues.continueTime, GlobalValues.isBtnContune));
    }

    [Fact]
    public void ColdStartOfTheTutorialLoadsTheOpening()
    {
        Start();
        // Loading scene 3 straight after start sends the game to op before the tutorial has set
        // goPannel.
        Engine.LoadScene(3);
        Run("frames 1");
        Assert.Equal("op", Application.loadedLevelName);
        Assert.Null(GlobalValues.goPannel);
    }
}
