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
        typeof(GlobalValues).TypeInitializer.Invoke(null, null);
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

