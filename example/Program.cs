// The host's part: registers the game's scenes, loads scene 0 and runs frames on the commands
// read from standard input (see README). With "ios" it runs the bindings' example instead; with
// "blocks" it loads the UI blocks' scene in place of scene 0.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length > 0 && args[0] == "ios") return IosExample.Run();
        string prefs = Path.Combine(Path.GetTempPath(), "runner-prefs.txt");
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--prefs") prefs = args[i + 1];
            if (args[i] == "--seed") UnityEngine.Random.seed = int.Parse(args[i + 1]);
        }
        Console.WriteLine("PlayerPrefs file: " + prefs);
        var host = new GameHost(prefs, args.Length > 0 && args[0] == "blocks" ? 4 : 0);
        string line;
        while ((line = Console.ReadLine()) != null)
            if (!host.Run(line)) return 0;
        host.Run("quit");
        return 0;
    }
}
