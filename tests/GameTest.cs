using System;
using System.IO;
using System.Linq;
using System.Reflection;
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

    /// <summary>The game's static values as the program starts (a type initializer does not run twice).</summary>
    static readonly (FieldInfo field, object value)[] initialValues = typeof(GlobalValues).GetFields(BindingFlags.Static | BindingFlags.Public)
        .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, Fresh(f.GetValue(null)))).ToArray();

    /// <summary>A copy of an initial value: arrays cloned, collections (all empty at start) made anew.</summary>
    static object Fresh(object value) =>
        value is Array a ? a.Clone() : value is System.Collections.ICollection ? Activator.CreateInstance(value.GetType()) : value;

    protected GameTest()
    {
        Engine.Reset();
        LeanTween.reset();
        foreach (var (field, value) in initialValues) field.SetValue(null, Fresh(value));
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

