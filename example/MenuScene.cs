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
    }
}
