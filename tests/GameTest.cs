using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game afresh for each test, as the example host does: the engine, tweens, services and
/// the game's static values reset, PlayerPrefs in a new file.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string prefsPath = Path.GetTempFileName();
    protected GameHost host;

    protected GameTest()
    {
        Engine.Reset();
        LeanTween.reset();
        // Reflection runs a static constructor only once, and it leaves out initializers to default
        // values (isTest = false, coin = 0): clear every field, then call its body again.
        foreach (var f in typeof(GlobalValues).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public))
            f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        var cctor = new System.Reflection.Emit.DynamicMethod("GlobalValuesInit", null, Type.EmptyTypes, typeof(GlobalValues), true);
        System.Reflection.Emit.ILGenerator il = cctor.GetILGenerator();
        il.Emit(System.Reflection.Emit.OpCodes.Call, typeof(GlobalValues).TypeInitializer);
        il.Emit(System.Reflection.Emit.OpCodes.Ret);
        cctor.Invoke(null, null);
        AudioPlayer.instance = null;
        ADBanner.instance = null;
        GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
        Social.Active = null;
        UnityEngine.Advertisements.Advertisement.Reset();
        Debug.lines.Clear();
        Application.openedUrls.Clear();
        Application.quitRequested = false;
        UnityEngine.Random.seed = 1;
        File.Delete(prefsPath);
    }

    /// <summary>Starts the host on the prefs written so far.</summary>
    protected void Start() => host = new GameHost(prefsPath);

    protected void Run(params string[] commands) { foreach (string c in commands) host.Run(c); }

    /// <summary>Starts, then plays the opening through to the menu.</summary>
    protected void StartAtMenu()
    {
        Start();
        Run("frames 300");
        Assert.Equal("menu", Application.loadedLevelName);
    }

    protected static GameObject Find(string name) => Engine.Find(name) ?? throw new Xunit.Sdk.XunitException("no active " + name);
    protected static string TextOf(string name) => Find(name).GetComponent<Text>().text;
    protected static bool Logged(string part) => Debug.lines.Any(l => l.Contains(part));

    public void Dispose() => File.Delete(prefsPath);
}

