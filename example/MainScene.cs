// Scene "main": the run. The camera (GameInit, AnimeScriptCtrl), the character (MCCtrl, its
// sprites, colliders with MCCollision and the "die" animator), the scrolling background tiles
// (BgChangeCtrl), the course prefabs and a pool of them per level (SceneObjPool), the texts,
// the power-up sliders, the pause, game-over, continue and result panels.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>What scene "main" holds, for its init script to be wired to (and for the tutorial to extend).</summary>
    public class MainObjects
    {
        public GameObject camera, anime, fire, scoreText, coinText, lifeText, noDieSlider, goldSlider;
        public GameObject stopPanel, loadingPanel, fadePanel, gameOver, continuePanel, resultPanel;
        public Transform character, body, marsh, afro, shadow, lightBack, bgs, pool, canvas;
    }

    /// <summary>Course prefab variants; each level's pool holds two of each.</summary>
    const int CourseKinds = 2;

    static void BuildMain()
    {
        MainObjects m = BuildMainObjects(GlobalValues.CHANGE_LEVEL_SCORE.Length);
        GameInit init = m.camera.AddComponent<GameInit>();
        WireInit(init, m);
        init.loadingPanel = m.loadingPanel;
    }

    /// <summary>Wires what GameInit and TutorialInit both read (fields of the same names on either).</summary>
    static void WireInit(dynamic init, MainObjects m)
    {
        init.MCTra = m.character;
        init.sceneObjPoolTra = m.pool;
        init.BGsTra = m.bgs;
        init.scoreText = m.scoreText;
        init.coinText = m.coinText;
        init.lifeText = m.lifeText;
        init.noDieTimeSliderObj = m.noDieSlider;
        init.GoldAfroTimeSliderObj = m.goldSlider;
        init.mcBodyTra = m.body;
        init.mcMarshTra = m.marsh;
        init.mcAfroTra = m.afro;
        init.mcShadowTra = m.shadow;
        init.mcEffectFireObj = m.fire;
        init.mcLightBackTra = m.lightBack;
        init.mcAnimeObj = m.anime;
        init.stopPanel = m.stopPanel;
    }

    /// <summary>Builds everything scene "main" has but its init script (GameInit or TutorialInit), with a course pool for each of the levels.</summary>
    public static MainObjects BuildMainObjects(int levels)
    {
        var m = new MainObjects { character = Make("MC").transform };
        m.character.localPosition = new Vector3(0, 2, 0);
        (m.body, m.marsh, m.afro) = Player(m.character);
        m.character.gameObject.AddComponent<MCCtrl>();
        m.shadow = Make("shadow", m.character).transform;
        SpriteObj("Shadow_0", m.shadow);
        m.lightBack = Make("light", m.character).transform;
        SpriteObj("LightBack_0", m.lightBack);
        m.fire = SpriteObj("EffectFire_0", m.character);
        m.fire.SetActive(false);
        GameObject hitEffect = Engine.Prefab("HitEffect");
        hitEffect.AddComponent<SpriteRenderer>().sprite = new Sprite("HitEffect");
        ParticleSystem burst = hitEffect.AddComponent<ParticleSystem>();
        (burst.loop, burst.duration, burst.stopAction) = (false, 0.5f, ParticleSystemStopAction.Destroy);
        foreach (string collider in new[] { "MCBody_0", "MCMarsh_0" })
            Make(collider, m.character, typeof(BoxCollider2D), typeof(MCCollision)).GetComponent<MCCollision>().collisionObj = hitEffect;
        m.anime = Make("MCAnime", m.character, typeof(Animator));

        m.camera = Make("Main Camera", null, typeof(AnimeScriptCtrl));
        Make("AfroSprManager").AddComponent<AfroSprManager>().AfroSprArr = Enumerable.Range(0, 8).Select(i => new Sprite("afro_" + i)).ToArray();

        m.bgs = Make("BGs").transform;
        for (int i = 0; i < 2; i++) SpriteObj("BG_" + i, m.bgs).transform.localPosition = new Vector3(0, -i * GlobalValues.SCREEN_HEIGHT, 0);
        GameObject line = Engine.Prefab("BestScoreLine");
        SpriteObj("HishScoreLine_0", line.transform).AddComponent<BoxCollider2D>();
        m.bgs.gameObject.AddComponent<BgChangeCtrl>().bestScoreLineTra = line.transform;

        GameObject[] courses = Enumerable.Range(0, CourseKinds).Select(Course).ToArray();
        m.pool = Make("SceneObjPool").transform;
        m.pool.gameObject.AddComponent<SceneObjPool>().sceneObjArr = courses.Select(c => c.transform).ToArray();
        for (int level = 1; level <= levels; level++)
        {
            Transform levelPool = Make("Level_" + level, m.pool).transform;
            for (int n = 0; n < CourseKinds; n++)
            {
                Transform group = Make("SceneObjGroup_" + n, levelPool).transform;
                for (int k = 0; k < 2; k++)
                {
                    // Prefab instances placed in the scene keep the prefab's name.
                    var course = (GameObject)Object.Instantiate(courses[n]);
                    course.name = courses[n].name;
                    course.SetActive(false);
                    course.transform.SetParent(group, false);
                }
            }
        }

        m.canvas = Ui("Canvas", null).transform;
        Transform canvas = m.canvas;
        GameObject screen = Btn("BtnScreen", canvas);
        screen.AddComponent<BtnScreen>();
        screen.GetComponent<Button>().onClick.AddPersistentListener(screen.GetComponent<BtnScreen>().onBtn);
        var full = (RectTransform)screen.transform;
        full.anchorMin = Vector2.zero;
        full.anchorMax = Vector2.one;
        m.scoreText = Label("ScoreText", canvas);
        m.coinText = Label("CoinText", canvas);
        m.lifeText = Label("LifeText", canvas);
        m.noDieSlider = Ui("NoDieTimeSlider", canvas, typeof(Slider), typeof(NoDieTimeSlider));
        m.noDieSlider.GetComponent<NoDieTimeSlider>().timeSlider = m.noDieSlider;
        m.noDieSlider.SetActive(false);
        m.goldSlider = Ui("GoldAfroTimeSlider", canvas, typeof(Slider), typeof(GoldAfroTimeSlider));
        m.goldSlider.GetComponent<GoldAfroTimeSlider>().timeSlider = m.goldSlider;
        m.goldSlider.SetActive(false);
        GameObject stop = Btn("BtnStop", canvas);
        stop.GetComponent<Button>().onClick.AddPersistentListener(stop.AddComponent<BtnStop>().onBtn);

        m.stopPanel = Ui("StopPanel", canvas, typeof(Image));
        GameObject again = Btn("BtnPlayAgain", m.stopPanel.transform);
        again.GetComponent<Button>().onClick.AddPersistentListener(again.AddComponent<BtnPlayAgain>().onBtn);
        m.loadingPanel = Ui("LoadingPanel", canvas, typeof(Image));
        m.fadePanel = Ui("FadePanel", canvas, typeof(Image));
        SceneBtn("BtnStart", m.stopPanel.transform, "menu", m.fadePanel, GlobalValues.AUDIO_BGM_MENU);
        m.stopPanel.SetActive(false);
        m.loadingPanel.SetActive(false);
        GameOverPanels(m);
        m.fadePanel.transform.SetAsLastSibling();
        m.fadePanel.SetActive(false);
        return m;
    }

    /// <summary>
    /// The result panel (Result, retry, menu, leaderboard, stars), the continue panel (watch an
    /// ad or decline; its "start" clip shows the result), and the game-over object that the
    /// character's "die" clip shows.
    /// </summary>
    static void GameOverPanels(MainObjects m)
    {
        m.resultPanel = Ui("ResultPanel", m.canvas, typeof(Image), typeof(Result));
        Transform panel = m.resultPanel.transform;
        Result result = m.resultPanel.GetComponent<Result>();
        result.scoreText = Label("ResultScoreText", panel);
        result.highScoreText = Label("ResultHighScoreText", panel);
        result.newRecord = Ui("NewRecord", panel, typeof(Image));
        SceneBtn("BtnRetry", panel, "main", m.fadePanel, "");
        SceneBtn("BtnMenu", panel, "menu", m.fadePanel, GlobalValues.AUDIO_BGM_MENU);
        GameObject social = Btn("BtnSocial", panel);
        social.GetComponent<Button>().onClick.AddPersistentListener(social.AddComponent<BtnSocial>().onBtn);
        Make("StarParticle", panel, typeof(ParticleSystem), typeof(Renderer), typeof(StarParticle));
        m.resultPanel.SetActive(false);

        m.continuePanel = Ui("ContinuePanel", m.canvas, typeof(Image), typeof(Animator));
        panel = m.continuePanel.transform;
        GameObject ad = Engine.Prefab("UnityAds");
        ad.AddComponent<UnityAdsForNextLevel>();
        GameObject yes = Btn("BtnContinueO", panel), no = Btn("BtnContinueX", panel);
        BtnContinueO watch = yes.AddComponent<BtnContinueO>();
        watch.adObj = ad;
        watch.o_hide = Ui("BtnContinueOHide", panel, typeof(Image));
        watch.x_hide = Ui("BtnContinueXHide", panel, typeof(Image));
        watch.o_hide.SetActive(false);
        watch.x_hide.SetActive(false);
        yes.GetComponent<Button>().onClick.AddPersistentListener(watch.onBtn);
        BtnContinueX decline = no.AddComponent<BtnContinueX>();
        decline.continuePanel = m.continuePanel;
        no.GetComponent<Button>().onClick.AddPersistentListener(decline.onBtn);
        GameObject toResult = Make("ContinueToResult", panel, typeof(ASEnabalResultPanel));
        toResult.GetComponent<ASEnabalResultPanel>().resultPanel = m.resultPanel;
        toResult.SetActive(false);
        // The decline's clip shows the result, and its last key hides the continue panel.
        m.continuePanel.GetComponent<Animator>().AddClipAction("start", () => { toResult.SetActive(true); m.continuePanel.SetActive(false); });
        m.continuePanel.SetActive(false);

        GameObject over = m.gameOver = Make("GameOver", m.canvas, typeof(ASEnabalContinuePanel));
        over.GetComponent<ASEnabalContinuePanel>().continuePanel = m.continuePanel;
        over.GetComponent<ASEnabalContinuePanel>().resultPanel = m.resultPanel;
        over.SetActive(false);
        m.anime.GetComponent<Animator>().AddClipAction("die", () => over.SetActive(true));
    }

    /// <summary>A BtnStart button that fades and loads a scene, putting afro 0 and marsh 0 back.</summary>
    static GameObject SceneBtn(string name, Transform parent, string scene, GameObject fadePanel, string music)
    {
        GameObject go = Btn(name, parent);
        BtnStart start = go.AddComponent<BtnStart>();
        start.scene = scene;
        start.isJumpFromMainGame = true;
        start.fadePanel = fadePanel;
        start.musicName = music;
        go.GetComponent<Button>().onClick.AddPersistentListener(start.onBtn);
        return go;
    }

    /// <summary>
    /// Course prefab "SceneObj_n": a marshmallow and a rock (each with its shadow), a cliff wall
    /// and the five foods, named "Kind_N" as CreateSceneObj and MCCollision read them (the
    /// marshmallow is "Marsh_10", apart from the skins' Marsh_0..6 that `hit` would find first).
    /// </summary>
    static GameObject Course(int n)
    {
        GameObject course = Engine.Prefab("SceneObj_" + n);
        float side = n % 2 == 0 ? 1 : -1;
        Enemy("Marsh_10", "Shadow_0", course.transform, new Vector3(-1.5f * side, 3, 0), true);
        Enemy("Solid_0", "Shadow_1", course.transform, new Vector3(1.5f * side, -3, 0), false);
        GameObject wall = SpriteObj("Wall_0", course.transform);
        wall.transform.localPosition = new Vector3(-GlobalValues.SCREEN_HALF * side, 0, 0);
        wall.AddComponent<BoxCollider2D>();
        wall.AddComponent<SceneObjUnit>();
        for (int i = 0; i < 5; i++)
        {
            GameObject food = SpriteObj("Food_" + i, course.transform);
            food.transform.localPosition = new Vector3(-2 + i, 1 - i * side, 0);
            food.AddComponent<BoxCollider2D>();
            food.AddComponent<FoodUnit>();
        }
        return course;
    }

    static void Enemy(string name, string shadowName, Transform course, Vector3 at, bool animated)
    {
        GameObject shadow = SpriteObj(shadowName, course);
        shadow.transform.localPosition = at + new Vector3(0, -0.2f, 0);
        GameObject enemy = SpriteObj(name, course);
        enemy.transform.localPosition = at;
        enemy.AddComponent<BoxCollider2D>();
        EnemyUnit unit = enemy.AddComponent<EnemyUnit>();
        unit.shadow = shadow;
        if (animated)
        {
            enemy.AddComponent<Animator>();
            unit.animeObj = enemy;
        }
    }
}
