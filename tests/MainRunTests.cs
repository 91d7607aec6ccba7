/*
 * Drives the game through scripted input into scene main and checks the run. It covers the start
 * values each skin gives, MC turning and bouncing, tile scrolling and course-object recycling,
 * level and speed growth, new best scores, pause, and the way back to the menu. RunTest.StartAtRun
 * writes prefs so the menu's BtnStart skips the tutorial, and every test starts from there;
 * CourseOn reads the course object on a background tile. The tests share state through
 * GlobalValues and the prefs at prefsPath, so prefs must be written and saved before StartAtMenu
 * reads them.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Starts the game with the tutorial done and plays through the menu into scene "main".</summary>
public abstract class RunTest : GameTest
{
    /// <summary>
    /// Prefs are written before StartAtMenu because the menu reads them when it starts. With
    /// isTutorial false, the menu's BtnStart loads main instead of the tutorial a first run gets.
    /// highScore is only written when above zero, so 0 leaves the stored value as it is. The 62
    /// frames after the click are the wait the closing assertion needs for main to be loaded.
    /// </summary>
    protected void StartAtRun(int skin = 0, int highScore = 0)
    {
        PlayerPrefs.path = prefsPath;
        PlayerPrefsX.SetBool("isTutorial", false);
        PlayerPrefs.SetInt("playerMarshIndex", skin);
        if (highScore > 0) PlayerPrefs.SetInt("highScore", highScore);
        PlayerPrefs.Save();
        StartAtMenu();
        Run("click BtnStart", "frames 62");
        Assert.Equal("main", Application.loadedLevelName);
    }

    /// <summary>The course object on background tile i.</summary>
    protected static Transform CourseOn(int tile) => GlobalValues.BGsTra.GetChild(tile).GetChild(0);
}

/// <summary>The main run.</summary>
public class MainRunTests : RunTest
{
    /// <summary>
    /// Each row pairs a skin with the bonus it must give: skin 1 raises bgChangeSpeed from 4 to 6,
    /// skin 5 doubles normalCoinRate, skin 6 starts with two lives, and skin 0 shows the base
    /// values.
    /// </summary>
    [Theory]
    [InlineData(0, 4f, 1f, 1)]
    [InlineData(1, 6f, 1f, 1)]
    [InlineData(5, 4f, 2f, 1)]
    [InlineData(6, 4f, 1f, 2)]
    public void MenuStartEntersTheRunResetWithTheSkinsBonus(int skin, float speed, float coinRate, int life)
    {
        StartAtRun(skin);
        Assert.Equal(Find("MC").transform, GlobalValues.MCTra);
        Assert.Equal((0, 1, life), (GlobalValues.score, GlobalValues.level, GlobalValues.life));
        Assert.Equal((speed, coinRate), (GlobalValues.bgChangeSpeed, GlobalValues.normalCoinRate));
        // The MC targets sit at ±2.67; the bounce check in the tap test uses the left one.
        Assert.Equal((-2.67f, 2.67f), (GlobalValues.MCTargetXL, GlobalValues.MCTargetXR));
        Assert.True(GlobalValues.isMCStop);
        Assert.Equal(("0", "0", life.ToString()), (TextOf("ScoreText"), TextOf("CoinText"), TextOf("LifeText")));
        // The chosen skin is the first child under mcMarshTra, named Marsh_ plus its index.
        Assert.Equal("Marsh_" + skin, GlobalValues.mcMarshTra.GetChild(0).name);
        // Only tile 1 carries a course object at the start; tile 0 has no children.
        Assert.StartsWith("SceneObj_", CourseOn(1).name);
        Assert.True(CourseOn(1).gameObject.activeInHierarchy);
        Assert.Equal(0, GlobalValues.BGsTra.GetChild(0).childCount);
    }

    [Fact]
    public void ColdStartOfMainLoadsTheOpening()
    {
        // Scene 2 is loaded straight after start, skipping the menu; the game sends it back to op
        // instead, with changeTime then reading 1.
        Start();
        Engine.LoadScene(2);
        Run("frames 1");
        Assert.Equal("op", Application.loadedLevelName);
        Assert.Equal(1, GlobalValues.changeTime);
    }

    [Fact]
    public void TapsStartAndTurnTheCharacterWhichBouncesAtTheSides()
    {
        StartAtRun();
        Transform mc = Find("MC").transform;
        // Without a tap, MC stays at x 0 for 30 frames.
        Run("frames 30");
        Assert.Equal(0f, mc.position.x);
        // The first tap moves MC right past 0.5; a second tap turns it, so x falls from the value
        // saved in between.
        Run("click BtnScreen", "frames 30");
        float x = mc.position.x;
        Assert.True(x > 0.5f);
        Run("click BtnScreen", "frames 10");
        Assert.True(mc.position.x < x);
        // After 150 frames MC has reached the left side and bounced: isMCRight is 1 again and x
        // lies between MCTargetXL less a 0.1 margin and 0.
        Run("frames 150");
        Assert.Equal(1, GlobalValues.isMCRight);
        Assert.InRange(mc.position.x, GlobalValues.MCTargetXL - 0.1f, 0);
    }

    [Fact]
    public void TilesScrollAddScoreRecycleCourseObjectsAndRaiseTheLevel()
    {
        StartAtRun();
        // Tile references are taken before scrolling because sibling indexes change when a tile is
        // recycled.
        Transform first = GlobalValues.BGsTra.GetChild(0), second = GlobalValues.BGsTra.GetChild(1);
        Transform course = CourseOn(1);
        // Food_1 is hit first so the later check can see that recycling makes it active again.
        Run("hit Food_1", "frames 180");
        Assert.Equal("2", TextOf("ScoreText"));
        // After 180 frames the first tile has moved behind the second (index 1) and sits one
        // SCREEN_HEIGHT below it, to one decimal place. A fresh course object is active on the
        // tile now at index 1.
        Assert.Equal(1, first.GetSiblingIndex());
        Assert.Equal(second.position.y - GlobalValues.SCREEN_HEIGHT, first.position.y, 1);
        Assert.True(CourseOn(1).gameObject.activeSelf);
        // After 170 more frames the second tile recycles too. The course object taken at the start
        // is back in its pool group (SceneObjGroup_ plus the number after the underscore in its
        // own name) under Level_1. It is inactive there, with Food_1 active again.
        Run("frames 170");
        Assert.Equal("4", TextOf("ScoreText"));
        Assert.Equal(1, second.GetSiblingIndex());
        Assert.Equal("SceneObjGroup_" + course.name.Split('_')[1], course.parent.name);
        Assert.Equal("Level_1", course.parent.parent.name);
        Assert.False(course.gameObject.activeSelf);
        Assert.True(course.Find("Food_1").gameObject.activeSelf);
        Assert.True(CourseOn(1).gameObject.activeSelf);
        // Score 5 moves the level to 2, and by then the first pool group under sceneObjPoolTra is
        // empty.
        Run("frames 40");
        Assert.Equal(("5", 2), (TextOf("ScoreText"), GlobalValues.level));
        Assert.Equal(0, GlobalValues.sceneObjPoolTra.GetChild(0).childCount);
    }

    [Fact]
    public void AtLevelTenSpeedGrowsAndANewBestIsKeptWithItsLineShownBefore()
    {
        // initScore is set before the run, so the run opens at score 705 and level 10, four short
        // of the saved best of 709.
        GlobalValues.initScore = 705;
        StartAtRun(0, 709);
        Assert.Equal((705, 10), (GlobalValues.score, GlobalValues.level));
        Run("frames 240");
        Assert.Equal("708", TextOf("ScoreText"));
        // At 708 the best-score line object already hangs under the course of tile 1, while
        // isShowNewRecord is still false.
        Assert.Equal(GlobalValues.BGsTra.GetChild(1), Find("HishScoreLine_0").transform.parent.parent);
        Assert.False(GlobalValues.isShowNewRecord);
        // Reaching 710 passes 709: bgChangeSpeed becomes 4.1 (base 4), to three decimals, the
        // record flag is set and 710 is saved.
        Run("frames 150");
        Assert.Equal("710", TextOf("ScoreText"));
        Assert.Equal(4.1f, GlobalValues.bgChangeSpeed, 3);
        Assert.True(GlobalValues.isShowNewRecord);
        // PlayerPrefs is pointed at prefsPath again before the saved best is read back.
        PlayerPrefs.path = prefsPath;
        Assert.Equal(710, PlayerPrefs.GetInt("highScore"));
    }

    [Fact]
    public void CourseObjectsSortByHeightFreezeWhileStoppedAndTakeTheSkinsScale()
    {
        // A negative NO_DIE_FOOD_RATE keeps Food_0 off the course, which the Food_0 check below
        // relies on.
        GlobalValues.NO_DIE_FOOD_RATE = -1;
        StartAtRun(4);
        Transform course = CourseOn(1);
        // Pausing first keeps positions still, so the sorting order can be compared with the
        // current y.
        Run("click BtnStop", "frames 1");
        Transform solid = course.Find("Solid_0");
        // sortingOrder is minus y in hundredths, rounded: y 1.234 gives -123 and y -1 gives 100,
        // so lower objects draw over higher ones.
        Assert.Equal(-(int)Mathf.Round(solid.position.y * 100), solid.GetComponent<SpriteRenderer>().sortingOrder);
        Assert.False(course.Find("Food_0").gameObject.activeSelf);
        // With skin 4, Food_1 is scaled to 2 while Marsh_10 and Food_4 stay at 1.
        Assert.Equal((1f, 2f, 1f), (course.Find("Marsh_10").localScale.x, course.Find("Food_1").localScale.x, course.Find("Food_4").localScale.x));
        // The course animator's speed is 0 while paused and returns to 1 once BtnPlayAgain
        // resumes.
        Animator marsh = course.Find("Marsh_10").GetComponent<Animator>();
        Assert.Equal(0f, marsh.speed);
        Run("click BtnPlayAgain", "frames 1");
        Assert.Equal(1f, marsh.speed);
    }

    [Fact]
    public void PauseStopsEverythingUntilResumedAndIsIgnoredAfterGameOver()
    {
        StartAtRun();
        Transform mc = Find("MC").transform, tile = GlobalValues.BGsTra.GetChild(1);
        // MC is set moving with a tap and 20 frames before the pause, so the resume check can see
        // it move on.
        Run("click BtnScreen", "frames 20", "click BtnStop");
        Assert.True(Find("StopPanel").activeSelf);
        (float x, float y, int score) = (mc.position.x, tile.position.y, GlobalValues.score);
        // 200 paused frames change none of MC's x, the tile's y or the score.
        Run("frames 200");
        Assert.Equal((x, y, score), (mc.position.x, tile.position.y, GlobalValues.score));
        Run("click BtnPlayAgain", "frames 10");
        Assert.Null(Engine.Find("StopPanel"));
        // After resuming, MC keeps moving right and the tile's y grows.
        Assert.True(mc.position.x > x && tile.position.y > y);
        // Hitting Solid_0 ends the game, and BtnStop after that opens no StopPanel.
        Run("hit Solid_0", "click BtnStop");
        Assert.True(GlobalValues.isGameOver);
        Assert.Null(Engine.Find("StopPanel"));
    }

    [Fact]
    public void BackToMenuFromThePausePutsTheAfroBack()
    {
        StartAtRun();
        // Food_4 switches the afro index to 1.
        Run("hit Food_4");
        Assert.Equal(1, GlobalValues.nowAfroI);
        // BtnStart after BtnStop leads back to menu; the afro index is back at 0 and changeTime is
        // 2.
        Run("click BtnStop", "click BtnStart", "frames 62");
        Assert.Equal("menu", Application.loadedLevelName);
        Assert.Equal(0, GlobalValues.nowAfroI);
        Assert.Equal(2, GlobalValues.changeTime);
    }
}
