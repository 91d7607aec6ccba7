// The host's command loop over the engine stand-in: frames, clicks, presses, hits, messages,
// keys, and a printout of the scene's texts, buttons, toggles, sliders and digits.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Holds no state beyond the loaded game. Each Run call turns one typed line into engine calls and
/// reports whether to keep going.
/// </summary>
public class GameHost
{
    /// <summary>Starts the game: PlayerPrefs in that file, the scenes registered, that scene (0 unless given) loaded.</summary>
    public GameHost(string prefsPath, int scene = 0)
    {
        // Set before any scene is registered or loaded, so code that reads prefs during the first
        // load already uses this file.
        PlayerPrefs.path = prefsPath;
        Scenes.Register();
        Engine.LoadScene(scene);
    }

    /// <summary>Runs one command; false on quit, or once the game has asked to quit. On quit the prefs are saved, as the engine does.</summary>
    public bool Run(string line)
    {
        // Words are split on spaces with empties dropped, so "  frames   3 " gives ["frames",
        // "3"].
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        // A missing argument stays null. int.Parse(null) then throws ArgumentNullException, an
        // ArgumentException, which the catch filter reports.
        string arg = words.Length > 1 ? words[1] : null;
        try
        {
            switch (words[0])
            {
                case "quit": Application.Quit(); break;
                case "frames": Engine.Frames(int.Parse(arg)); break;
                case "click": Click(Named(arg)); break;
                // An object without an EventTrigger yields null here, and the
                // NullReferenceException is printed instead of ending the loop.
                case "press": Named(arg).GetComponent<EventTrigger>().Raise(EventTriggerType.PointerDown); break;
                case "release": Named(arg).GetComponent<EventTrigger>().Raise(EventTriggerType.PointerUp); break;
                case "hit": Hit(Named(arg)); break;
                case "send":
                    // "send Box SetText a b" calls SetText with "a b". With no method word,
                    // words[2] throws IndexOutOfRangeException, reported like any other bad input.
                    if (words.Length > 3) Named(arg).SendMessage(words[2], string.Join(" ", words.Skip(3)));
                    else Named(arg).SendMessage(words[2]);
                    break;
                case "key": Input.PressKey(Enum.Parse<KeyCode>(arg)); break;
                case "show": Show(); break;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is NullReferenceException || e is IndexOutOfRangeException)
        {
            // Only the four filtered exception kinds are printed here; any other propagates out of
            // Run.
            Console.WriteLine("error: " + e.Message);
        }
        // Checked after every command, not just quit, because game code run by a frame or a click
        // may also have asked to quit.
        if (Application.quitRequested) PlayerPrefs.Save();
        return !Application.quitRequested;
    }

    static GameObject Named(string name) => Engine.Find(name) ?? throw new ArgumentException("no active object named " + name);

    static void Click(GameObject go)
    {
        // A Button wins when an object has both.
        if (go.GetComponent<Button>() is Button b) b.Click();
        else if (go.GetComponent<Toggle>() is Toggle t) t.Click();
        else throw new ArgumentException(go.name + " has no Button or Toggle");
    }

    /// <summary>The physics engine's part: every collider of the character touches the object.</summary>
    static void Hit(GameObject other)
    {
        Collider2D collider = other.GetComponent<Collider2D>() ?? throw new ArgumentException(other.name + " has no collider");
        // The matching objects are copied to a list first, so collision handlers that add or
        // remove objects do not change what is being iterated.
        foreach (GameObject mc in Engine.All().Where(o => o.GetComponent<MCCollision>() != null).ToList())
            Engine.TriggerEnter2D(mc, collider);
    }

    static void Show()
    {
        Console.WriteLine("scene " + Application.loadedLevel + " \"" + Application.loadedLevelName + "\"");
        foreach (GameObject go in Engine.All().Where(o => o.activeInHierarchy))
        {
            string state = "";
            // Newlines are escaped so each object stays on one output line.
            if (go.GetComponent<Text>() is Text text) state += " text=\"" + text.text.Replace("\n", "\\n") + "\"";
            if (go.GetComponent<Button>() is Button button) state += " button" + (button.IsInteractable() ? "" : " (not interactable)");
            if (go.GetComponent<Toggle>() is Toggle toggle) state += " toggle=" + (toggle.isOn ? "on" : "off") + (toggle.IsInteractable() ? "" : " (not interactable)");
            if (go.GetComponent<Slider>() is Slider slider) state += " slider=" + slider.value.ToString("0.00");
            // Digit slots are listed highest first, and transparent ones are skipped. Slots 0..4
            // showing sprites 0, 0, 2, 1, with slot 4 at alpha 0, print "1200".
            if (go.GetComponent<NumbersCtrl>() is NumbersCtrl numbers) state += " digits=\"" + string.Concat(numbers.groupObj.transform.Cast<Transform>()
                .Reverse().Select(t => t.GetComponent<Image>()).Where(i => i.color.a > 0).Select(i => i.sprite.name)) + "\"";
            // Objects with none of these components are left out.
            if (state != "") Console.WriteLine("  " + go.name + ":" + state);
        }
    }
}
