/*
 * Plays a run through the host's text commands ("hit", "frames", "click") and checks the outcome
 * in GlobalValues, UI texts, audio channels and saved PlayerPrefs. Each test gets a fresh engine,
 * statics and prefs file from the GameTest constructor, then steps frames by count, so the numbers
 * in the frame commands are time thresholds that put each check just before or just after a timer
 * runs out. Engine.Find is used where absence is expected, because Find throws when no active
 * object matches.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>Hits, power-ups, game over, continue, result and leaderboard.</summary>
public class HitsTests : RunTest
{
    /// <summary>
    /// Gives the name of the clip loaded on one channel of the AudioPlayer, or null when that
    /// channel has no clip, so tests can compare it with the GlobalValues sound constants.
    /// </summary>
    static string Sound(int channel) => GlobalValues.audioPlayerObj.GetComponent<AudioPlayer>().audioCtrl[channel].clip?.name;
    /// <summary>
    /// The afro's first child names its look: in these tests Afro_0 is plain, Afro_1 follows
    /// Food_4, Afro_2 follows Food_0 and Afro_3 follows both.
    /// </summary>
    static string Afro => GlobalValues.mcAfroTra.GetChild(0).name;
    /// <summary>
    /// Alpha of the body sprite: 0 while the ghost frames blink it out, 1 otherwise.
    /// </summary>
    static float BodyAlpha => GlobalValues.mcBodyTra.GetChild(0).GetComponent<SpriteRenderer>().color.a;

    [Fact]
    public void ObstaclesTakeALifeThenGhostThenEndTheRun()
    {
        StartAtRun(6);
        Transform solid = Find("Solid_0").transform;
        Run("hit Solid_0", "frames 1");
        Assert.Equal(("1", true), (TextOf("LifeText"), GlobalValues.isGhost));
        Assert.Equal(0f, BodyAlpha);
        Transform effect = Find("HitEffect(Clone)").transform;
        Assert.Equal(solid.parent, effect.parent);
        Assert.Equal(0.25f, Mathf.Abs(effect.position.x - solid.position.x), 3);
        Assert.Equal(GlobalValues.AUDIO_SND_SOLID, Sound(GlobalValues.AUDIO_SND_INDEX2));
        // The Marsh hit lands while the ghost frames still run, so it costs no life; 180 frames
        // later the ghost has ended and the next hit ends the run.
        Run("hit Marsh_10", "frames 180");
        Assert.Equal(("1", false, 1f), (TextOf("LifeText"), GlobalValues.isGhost, BodyAlpha));
        Run("hit Marsh_10");
        Assert.True(GlobalValues.isGameOver && GlobalValues.isMCStop && GlobalValues.isBgStop);
        Assert.Contains("die", GlobalValues.mcAnime.triggers);
        // Once the game is over, food no longer counts toward the coins.
        Run("hit Food_3");
        Assert.Equal("0", TextOf("CoinText"));
    }

    [Fact]
    public void AWallKillsOnlyThroughTheBody()
    {
        StartAtRun();
        Collider2D wall = Find("Wall_0").GetComponent<Collider2D>();
        // A trigger from MCMarsh_0 does not end the run; the "hit" command below does.
        Engine.TriggerEnter2D(Find("MCMarsh_0"), wall);
        Assert.False(GlobalValues.isGameOver);
        Run("hit Wall_0");
        Assert.True(GlobalValues.isGameOver);
        Assert.Equal(wall.transform, Find("HitEffect(Clone)").transform.parent);
    }

    [Fact]
    public void CoinsAddByKindSkinAndGoldAndAreSaved()
    {
        StartAtRun(5);
        Run("hit Food_1");
        Assert.Equal("2", TextOf("CoinText"));
        Assert.Equal(GlobalValues.AUDIO_SND_COIN, Sound(GlobalValues.AUDIO_SND_INDEX));
        Run("hit Food_4", "hit Food_3");
        // From the 2 of Food_1, the pair Food_4 then Food_3 adds 400, giving 402.
        Assert.Equal("402", TextOf("CoinText"));
        // Points PlayerPrefs at the host's file so the read shows what the game saved.
        PlayerPrefs.path = prefsPath;
        Assert.Equal(402, PlayerPrefs.GetInt("coin"));
    }

    [Fact]
    public void InvincibilityClearsObstaclesBlinksAtTheEndAndShrinksBack()
    {
        StartAtRun();
        Run("hit Food_0", "frames 40");
        Assert.True(Find("NoDieTimeSlider").activeSelf && GlobalValues.mcEffectFireObj.activeSelf && GlobalValues.isNoDie);
        Assert.Equal("Afro_2", Afro);
        // Taken before the hit, because the shadow is checked afterward for having been
        // deactivated.
        GameObject shadow = CourseOn(1).Find("Shadow_1").gameObject;
        Run("hit Solid_0");
        Assert.False(GlobalValues.isGameOver);
        Assert.False(CourseOn(1).Find("Solid_0").gameObject.activeSelf || shadow.activeSelf);
        // Timeline from the pickup: at 340 frames the slider sits between 0.3 and 0.4 and no
        // blinking yet; by 380 the blinking ghost frames start; by 545 the shrink sound plays; by
        // 595 the afro is back to Afro_0 and the slider gone; by 620 the fire effect is off.
        Run("frames 300");
        Assert.InRange(GlobalValues.noDieTimeSliderObj.GetComponent<UnityEngine.UI.Slider>().value, 0.3f, 0.4f);
        Assert.False(GlobalValues.isGhost);
        Run("frames 40");
        Assert.True(GlobalValues.isGhost);
        Run("frames 165");
        Assert.Equal(GlobalValues.AUDIO_SND_AFRO_SMALL, Sound(GlobalValues.AUDIO_SND_INDEX3));
        Run("frames 50");
        Assert.Equal(("Afro_0", false), (Afro, GlobalValues.isNoDie));
        Assert.Null(Engine.Find("NoDieTimeSlider"));
        Run("frames 25");
        Assert.False(GlobalValues.mcEffectFireObj.activeSelf);
    }

    [Fact]
    public void GoldAfroDoublesCoinsForItsTimeThenGoesBack()
    {
        StartAtRun();
        Run("hit Food_4", "hit Food_1");
        Assert.Equal(("Afro_1", "2"), (Afro, TextOf("CoinText")));
        Assert.True(Find("GoldAfroTimeSlider").activeSelf);
        // Gold is still on at 650 frames after the pickup and off by 665.
        Run("frames 650");
        Assert.True(GlobalValues.isGoldAfro);
        Run("frames 15");
        Assert.Equal(("Afro_0", false), (Afro, GlobalValues.isGoldAfro));
        Assert.Null(Engine.Find("GoldAfroTimeSlider"));
    }

    [Fact]
    public void GoldThenInvincibilityRunsTheInvincibleTimeWithBothFrames()
    {
        StartAtRun();
        Run("hit Food_4", "hit Food_0", "frames 40");
        Assert.Equal("Afro_3", Afro);
        Assert.True(GlobalValues.mcEffectFireObj.activeSelf);
        // With gold already on, invincibility adds the fire frame and Afro_3 but no
        // NoDieTimeSlider.
        Assert.Null(Engine.Find("NoDieTimeSlider"));
        // At 560 frames gold still holds; by 620 both power-ups have ended together.
        Run("frames 520");
        Assert.True(GlobalValues.isGoldAfro);
        Run("frames 60");
        Assert.Equal(("Afro_0", false, false), (Afro, GlobalValues.isGoldAfro, GlobalValues.isNoDie));
    }

    [Fact]
    public void InvincibilityThenGoldTurnsTheAfroToThree()
    {
        StartAtRun();
        Run("hit Food_0", "frames 40", "hit Food_4", "frames 1");
        Assert.Equal("Afro_3", Afro);
        Assert.Null(Engine.Find("NoDieTimeSlider"));
        Assert.True(Find("GoldAfroTimeSlider").activeSelf);
        // The second Food_4 restarts the gold time: 600 frames later it is still on, whereas one
        // pickup ends by 665.
        Run("frames 800", "hit Food_4", "frames 600");
        Assert.True(GlobalValues.isGoldAfro);
    }

    [Fact]
    public void APowerUpEndsTheGhostFramesAndTheNextOnesKeepTheirTime()
    {
        StartAtRun(6);
        // The ghost frames begun by Solid_0 end at once when Food_4 is taken 60 frames in.
        Run("hit Solid_0", "frames 60", "hit Food_4", "frames 1");
        Assert.Equal((false, 1f), (GlobalValues.isGhost, BodyAlpha));
        // 680 frames on, past the end of the gold time, the ghost frames have not come back.
        Run("frames 680");
        Assert.Equal((false, 1f), (GlobalValues.isGhost, BodyAlpha));
    }

    [Fact]
    public void TouchingTheBestScoreLineRemovesItWithTheJingle()
    {
        StartAtRun(0, 2);
        Run("frames 80", "hit HishScoreLine_0", "frames 1");
        Assert.Null(Engine.Find("HishScoreLine_0"));
        Assert.Equal("audio_bgm_result_001", Sound(GlobalValues.AUDIO_SND_INDEX2));
    }

    [Fact]
    public void GameOverOffersAContinueThenTheResultShowsNoRecordWithStars()
    {
        StartAtRun(0, 100);
        // With 100 as StartAtRun's second argument the best stays 100, so the score of 2 after 160
        // frames sets no record.
        Run("frames 160", "hit Solid_0");
        Assert.True(Find("ContinuePanel").activeSelf);
        Assert.Null(Engine.Find("ResultPanel"));
        Run("click BtnContinueX");
        Assert.Equal(("2<size=45>M</size>", "100<size=35>M</size>"), (TextOf("ResultScoreText"), TextOf("ResultHighScoreText")));
        Assert.Null(Engine.Find("NewRecord"));
        Assert.Null(Engine.Find("ContinuePanel"));
        ParticleSystem stars = Find("StarParticle").GetComponent<ParticleSystem>();
        Assert.True(stars.isPlaying);
        // 62 frames are enough for the main level to load, where the score restarts at 0 and the
        // result's stars stop.
        Run("click BtnRetry", "frames 62");
        Assert.Equal(("main", "0"), (Application.loadedLevelName, TextOf("ScoreText")));
        Assert.False(stars.isPlaying);
    }

    [Fact]
    public void ContinueWatchesTheAdAndGoesOnWithTheScoreOnce()
    {
        StartAtRun();
        // Taking the continue hides both buttons under their Hide overlays and spawns the ad
        // object.
        Run("frames 160", "hit Solid_0", "click BtnContinueO");
        Assert.True(GlobalValues.isBtnContune);
        Assert.True(Find("BtnContinueOHide").activeSelf && Find("BtnContinueXHide").activeSelf);
        Assert.NotNull(Find("UnityAds(Clone)"));
        // Two frames later the ad has been set up with the Android id, the rewarded zone shown,
        // and the run resumed keeping its score of 2.
        Run("frames 2");
        Assert.Equal(GlobalValues.ANDROID_UNITYADS_ID, Advertisement.gameId);
        Assert.Equal(new[] { "rewardedVideoZone" }, Advertisement.shown);
        Assert.Equal(("2", 1, false), (TextOf("ScoreText"), GlobalValues.continueTime, GlobalValues.isGameOver));
        // The continue is spent (continueTime is 1), so the next hit goes straight to the result.
        Run("hit Solid_0");
        Assert.True(Find("ResultPanel").activeSelf);
        Assert.Null(Engine.Find("ContinuePanel"));
    }

    [Fact]
    public void WithoutAReadyAdTheLoadingPanelShowsThenTheRunGoesOn()
    {
        // No ad id and a loading time of 1 send the continue through the loading panel instead of
        // an ad.
        GlobalValues.ANDROID_UNITYADS_ID = null;
        GlobalValues.AD_LOADING_TIME = 1;
        StartAtRun();
        Run("hit Solid_0", "click BtnContinueO", "frames 30");
        Assert.True(Find("LoadingPanel").activeSelf);
        // By frame 65 the panel is gone and the run has resumed with the continue counted, though
        // no ad was shown.
        Run("frames 35");
        Assert.Empty(Advertisement.shown);
        Assert.Equal((1, false), (GlobalValues.continueTime, GlobalValues.isGameOver));
        Assert.Null(Engine.Find("LoadingPanel"));
    }

    [Fact]
    public void TheLeaderboardSignsInShowsTheBestAndTakesNewBests()
    {
        StartAtRun();
        // A run of 80 frames beats the default best, so the result shows NewRecord and sets Play
        // Games as the active social platform, not yet signed in.
        Run("frames 80", "hit Solid_0", "click BtnContinueX", "frames 1");
        Assert.True(Find("NewRecord").activeSelf);
        Assert.Same(GooglePlayGames.PlayGamesPlatform.Instance, Social.Active);
        Assert.False(Social.localUser.authenticated);
        // Clicking BtnSocial signs in and submits the best of 1 to the leaderboard.
        Run("click BtnSocial");
        Assert.True(Social.localUser.authenticated);
        var boards = GooglePlayGames.PlayGamesPlatform.Instance.boards;
        Assert.Equal(1, boards[GlobalValues.ANDROID_LEABOARD_ID]);
        // During the next run the board's value rises to 2 with no further click.
        Run("click BtnRetry", "frames 62", "frames 200");
        Assert.Equal(2, boards[GlobalValues.ANDROID_LEABOARD_ID]);
    }
}
