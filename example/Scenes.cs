// The game's scenes, built in code as the engine would load them: objects, names ("Kind_N") and
// wiring that the scripts read, blank art, and animator actions that stand for the clips.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>Every clip name the game plays, as the audio player's pool holds them.</summary>
    public static readonly string[] Clips =
    {
        GlobalValues.AUDIO_BGM_MENU, GlobalValues.AUDIO_BGM_GAME, GlobalValues.AUDIO_SND_COIN, GlobalValues.AUDIO_SND_AFRO,
        GlobalValues.AUDIO_SND_AFRO_BIG, GlobalValues.AUDIO_SND_AFRO_SMALL, GlobalValues.AUDIO_SND_SOLID,
        GlobalValues.AUDIO_SND_CLICK, "audio_bgm_result_001",
    };

    public static void Register()
    {
        Engine.RegisterScene(0, "op", BuildOp);
        Engine.RegisterScene(1, "menu", BuildMenu);
        Engine.RegisterScene(2, "main", BuildMain);
        Engine.RegisterScene(3, "tutorial", BuildTutorial);
        Engine.RegisterScene(4, "blocks", BuildBlocks);
    }

    public static GameObject Make(string name, Transform parent = null, params Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>A UI object: a RectTransform and the given components.</summary>
    public static GameObject Ui(string name, Transform parent, params Type[] components) =>
        Make(name, parent, new[] { typeof(RectTransform) }.Concat(components).ToArray());

    public static GameObject Label(string name, Transform parent, string text = "")
    {
        GameObject go = Ui(name, parent, typeof(Text));
        go.GetComponent<Text>().text = text;
        return go;
    }

    /// <summary>A button whose onClick is wired in the scene to the given method.</summary>
    public static GameObject Btn(string name, Transform parent, UnityAction onClick = null, bool interactable = true)
    {
        GameObject go = Ui(name, parent, typeof(Image), typeof(Button));
        Button button = go.GetComponent<Button>();
        button.interactable = interactable;
        if (onClick != null) button.onClick.AddPersistentListener(onClick);
        return go;
    }

    /// <summary>A sprite object with blank art named after it.</summary>
    public static GameObject SpriteObj(string name, Transform parent)
    {
        GameObject go = Make(name, parent, typeof(SpriteRenderer));
        go.GetComponent<SpriteRenderer>().sprite = new Sprite(name);
        return go;
    }

    /// <summary>A pool of slots 0..count-1, each holding one "Kind_i" sprite, hidden until it is put on the character.</summary>
    public static Transform Pool(string name, string kind, int count, Transform parent)
    {
        Transform pool = Make(name, parent).transform;
        for (int i = 0; i < count; i++) SpriteObj(kind + "_" + i, Make(kind + "Pool_" + i, pool).transform).SetActive(false);
        return pool;
    }

    /// <summary>
    /// What every scene starts with: PlayerInit (built first, so it wakes first) with the afro
    /// and marshmallow pools and the audio player, and the character's body, marsh and afro.
    /// </summary>
    public static (Transform body, Transform marsh, Transform afro) Player(Transform character)
    {
        GameObject init = Make("PlayerInit");
        PlayerInit player = init.AddComponent<PlayerInit>();
        player.afroObjPoolTra = Pool("AfroObjPool", "Afro", 8, init.transform);
        player.marshObjPoolTra = Pool("MarshObjPool", "Marsh", 7, init.transform);
        GameObject audio = Make("AudioPlayer");
        AudioPlayer audioPlayer = audio.AddComponent<AudioPlayer>();
        audioPlayer.audioCtrl = Enumerable.Range(0, 4).Select(i => Make("AudioSource_" + i, audio.transform).AddComponent<AudioSource>()).ToArray();
        audioPlayer.tempPool = Clips.Select(c => new AudioClip(c)).ToArray();
        player.audioPlayerObj = audio;
        Transform body = Make("body", character).transform;
        SpriteObj("Body_0", body);
        Transform marsh = Make("marsh", character).transform;
        SpriteObj("Marsh_0", marsh);
        Transform afro = Make("afro", character).transform;
        SpriteObj("Afro_0", afro);
        return (body, marsh, afro);
    }

    static void BuildOp()
    {
        Transform canvas = Ui("Canvas", null).transform;
        GameObject picture = Ui("OpPicture", canvas, typeof(CanvasGroup), typeof(Image));
        picture.GetComponent<CanvasGroup>().alpha = 0;
        OpAnimeCtrl op = Make("OpAnimeCtrl").AddComponent<OpAnimeCtrl>();
        op.animes = new[] { picture };
    }
}
