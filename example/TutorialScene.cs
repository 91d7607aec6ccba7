// Scene "tutorial": what scene "main" has, with TutorialInit in place of GameInit and a course
// pool for each lesson level, plus the lesson panels (avoid, avoid cliff, get coin, get gold afro,
// afro, go) whose clips call AnimeScriptCtrl's animation events, and the TutorialTimeCount object.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>One level per lesson whose clip raises the level: avoid, coin, gold afro, afro.</summary>
    const int TutorialLevels = 4;
    /// <summary>Seconds a lesson panel's clip runs before it lets the run go on and hides the panel.</summary>
    const float LessonTime = 2f;

    static void BuildTutorial()
    {
        MainObjects m = BuildMainObjects(TutorialLevels);
        // A lesson level's courses hold only the foods taught by then: none on level 1, the coins
        // (Food_1..3) from level 2, the gold afro (Food_4) from 3, the big afro (Food_0) on 4.
        for (int level = 1; level <= TutorialLevels; level++)
            foreach (Transform group in m.pool.GetChild(level - 1))
                foreach (Transform course in group)
                    for (int k = 0; k < 5; k++)
                        if ((k == GlobalValues.FOOD_NO_DIE ? TutorialLevels : k == GlobalValues.FOOD_AFRO ? GlobalValues.GOLD_AFRO_LEVEL : GlobalValues.COIN_LEVEL) > level) Object.DestroyImmediate(course.Find("Food_" + k).gameObject);
        TutorialInit init = m.camera.AddComponent<TutorialInit>();
        WireInit(init, m);

        // The first lesson is up as the scene starts: everything stops while its picture swaps
        // between a marshmallow and a rock, then the run goes on at the coin level.
        init.avoidPannel = Lesson("AvoidPanel", "AvoidText", m.canvas, "Tap to turn. Keep away from marshmallows and rocks!", 4,
            (0, "allStop", null), (0, "tutorialToggle", null), (1, "tutorialToggle", null), (2, "tutorialToggle", null),
            (3, "tutorialToggle", null), (4, "allNotStop", null), (4, "addLevel", null));
        AnimeScriptCtrl avoid = init.avoidPannel.GetComponent<AnimeScriptCtrl>();
        avoid.marsh = Ui("TutorialMarsh", init.avoidPannel.transform, typeof(Image));
        avoid.rock = Ui("TutorialRock", init.avoidPannel.transform, typeof(Image));
        avoid.marsh.SetActive(false);
        avoid.rock.SetActive(false);
        // The scripts read this name: the character stops, the background (and the hit) goes on.
        init.avoidCliffPannel = Lesson("change direction", "AvoidCliffText", m.canvas, "Turn before the cliff!", LessonTime,
            (0, "allStop", null), (0, "audioPlay", "GlobalValues.AUDIO_SND_CLICK"), (LessonTime, "allNotStop", null));
        init.getCoinPannel = Lesson("GetCoinPanel", "GetCoinText", m.canvas, "Coins! Collect them.", LessonTime,
            (0, "allStop", null), (0, "audioPlay", "GlobalValues.AUDIO_SND_COIN"), (LessonTime, "allNotStop", null), (LessonTime, "addLevel", null));
        init.getGoldAfroPannel = Lesson("GetGoldAfroPanel", "GetGoldAfroText", m.canvas, "Gold afro: double coins for a while.", LessonTime,
            (0, "allStop", null), (LessonTime, "allNotStop", null), (LessonTime, "startGoldAfro", null), (LessonTime, "addLevel", null));
        init.afroPannel = Lesson("AfroPanel", "AfroText", m.canvas, "Big afro: nothing can stop you for a while.", LessonTime,
            (0, "allStop", null), (LessonTime, "allNotStop", null), (LessonTime, "startBigAfro", null), (LessonTime, "addLevel", null));
        init.goPannel = Lesson("GoPanel", "GoText", m.canvas, "Ready? Go!", 0,
            (0, "audioStop", GlobalValues.AUDIO_SND_INDEX3), (0, "audioBGMPlayNoLoop", "audio_bgm_result_001"));
        GameObject go = Btn("BtnGo", init.goPannel.transform);
        AnimeScriptCtrl goCtrl = go.AddComponent<AnimeScriptCtrl>();
        go.GetComponent<Button>().onClick.AddPersistentListener(() => goCtrl.changeScene("main"));
        init.avoidPannel.SetActive(true);

        init.timeCountObj = Make("TutorialTimeCount", null, typeof(TutorialTimeCount));
    }

    /// <summary>
    /// A hidden lesson panel with its text, an Animator and the AnimeScriptCtrl that its clip's
    /// events call. The clip is the animator's default state, so it plays each time the panel is
    /// shown: each event at its time in seconds, then (for a length above 0) its last key hides
    /// the panel.
    /// </summary>
    static GameObject Lesson(string name, string label, Transform canvas, string text, float length, params (float at, string method, object arg)[] events)
    {
        GameObject panel = Ui(name, canvas, typeof(Image), typeof(Animator), typeof(AnimeScriptCtrl));
        Label(label, panel.transform, text);
        panel.GetComponent<Animator>().AddClipAction(Animator.Entry, () =>
        {
            foreach (var e in events)
                At(panel, e.at, () => { if (e.arg == null) panel.SendMessage(e.method); else panel.SendMessage(e.method, e.arg); });
            if (length > 0) At(panel, length, () => panel.SetActive(false));
        });
        panel.SetActive(false);
        return panel;
    }

    /// <summary>Runs the action that many seconds into the clip (at once for 0).</summary>
    static void At(GameObject clipOwner, float seconds, System.Action action)
    {
        if (seconds <= 0) action();
        else LeanTween.value(clipOwner, t => { }, 0, 1, seconds).setOnComplete(action);
    }
}
