/*
 * Checks the game from its start: the opening picture's fade into the menu, and the skin catalogue
 * and player data on first and later runs. It also covers the menu's fade-in that unlocks its
 * buttons and starts its music, and the language table. Tests that need saved data write and save
 * it at prefsPath before StartAtMenu, since the game reads it when it starts.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using System.Linq;

/// <summary>Opening, player data, menu fade, language.</summary>
public class StartTests : GameTest
{
    [Fact]
    public void OpeningFadesThePictureInAndOutThenLoadsTheMenu()
    {
        // The game starts in op. At 45 frames the picture is fading in, at 95 it is fully shown,
        // at 125 its Image is fading out, and by 165 the menu is loaded.
        Start();
        Assert.Equal("op", Application.loadedLevelName);
        Run("frames 45");
        float alpha = Find("OpPicture").GetComponent<CanvasGroup>().alpha;
        Assert.InRange(alpha, 0.1f, 0.99f);
        Run("frames 50");
        Assert.Equal(1f, Find("OpPicture").GetComponent<CanvasGroup>().alpha);
        Run("frames 30");
        Assert.InRange(Find("OpPicture").GetComponent<Image>().color.a, 0.01f, 0.99f);
        Run("frames 40");
        Assert.Equal("menu", Application.loadedLevelName);
    }

    [Fact]
    public void FirstRunBuildsTheCatalogueUnlocksSkinZeroAndSavesIt()
    {
        // With no saved prefs, seven skins are built, only skin 0 is owned, and that array is
        // saved.
        StartAtMenu();
        Assert.Equal(7, GlobalValues.marshmallowDatas.Count);
        Assert.Equal(new[] { true, false, false, false, false, false, false }, GlobalValues.playerMarshmallow);
        PlayerPrefs.path = prefsPath;
        Assert.Equal(GlobalValues.playerMarshmallow, PlayerPrefsX.GetBoolArray("playerMarshmallow"));
        Assert.Equal("0", TextOf("CoinText"));
        // The best score is shown with a smaller M, here 0.
        Assert.Equal("0<size=35>M</size>", TextOf("HighScoreText"));
    }

    [Fact]
    public void SavedDataShowsCoinsClampedBestChosenSkinAndUnlockedTints()
    {
        PlayerPrefs.path = prefsPath;
        PlayerPrefs.SetInt("coin", 1234);
        // A best of 150000 is shown as 99999 in both texts, while 1234 coins are shown unchanged.
        PlayerPrefs.SetInt("highScore", 150000);
        PlayerPrefs.SetInt("playerMarshIndex", 2);
        PlayerPrefsX.SetBoolArray("playerMarshmallow", new[] { true, false, true, false, false, false, false });
        PlayerPrefs.Save();
        StartAtMenu();
        Assert.Equal("1234", TextOf("CoinText"));
        Assert.Equal("99999<size=35>M</size>", TextOf("HighScoreText"));
        Assert.Equal("<size=25>BEST SCORE:</size>\n99999M", TextOf("HighScoreText2"));
        Assert.Equal("Marsh_2", GlobalValues.mcMarshTra.GetChild(0).name);
        // Each skin's image tint is white exactly where the saved array owns it.
        var tints = GlobalValues.marshmallowDatas.ConvertAll(d => (Color)d["color_image_marshies"]);
        Assert.Equal(new[] { true, false, true, false, false, false, false }, tints.ConvertAll(c => c == GlobalValues.WHITE_COLOR).ToArray());
    }

    [Fact]
    public void MenuFadeUnlocksTheButtonsThenLoopsTheMenuMusic()
    {
        // Frames run one at a time until menu loads, so the 70 frames below count from the menu's
        // first frame.
        Start();
        while (Application.loadedLevelName != "menu") Engine.Frame();
        // BtnStart is off during the fade. After 70 frames it and BtnStore are on, FadePanel is
        // gone and the menu BGM loops at pitch 1.
        Assert.False(Find("BtnStart").GetComponent<Button>().interactable);
        Run("frames 70");
        Assert.True(Find("BtnStart").GetComponent<Button>().interactable);
        Assert.True(Find("BtnStore").GetComponent<Button>().interactable);
        Assert.Null(Engine.Find("FadePanel"));
        AudioSource bgm = GlobalValues.audioPlayerObj.GetComponent<AudioPlayer>().audioCtrl[GlobalValues.AUDIO_BGM_INDEX];
        Assert.Equal((GlobalValues.AUDIO_BGM_MENU, true, true, 1f), (bgm.clip.name, bgm.loop, bgm.isPlaying, bgm.pitch));
    }

    [Fact]
    public void LanguageTableIsFilledOnceTheGameHasStarted()
    {
        StartAtMenu();
        // With LANG_JP the key resolves to its Japanese entry, while an unknown key gives an empty
        // string and a log line.
        GlobalValues.lang = LangDic.LANG_JP;
        Assert.Equal("メッセージ", LangDic.getLang("MSG_TITLE_MESSAGE"));
        Assert.Equal("", LangDic.getLang("NO_SUCH_KEY"));
        Assert.True(Logged("the 'NO_SUCH_KEY' does not exist"));
        // Loading scene 1 again leaves the table filled.
        Engine.LoadScene(1);
        Assert.Equal("メッセージ", LangDic.getLang("MSG_TITLE_MESSAGE"));
    }
}
