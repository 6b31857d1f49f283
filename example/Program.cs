/*
 * Starts the game on the stand-in engine and plays it from typed commands, one a line, until the
 * end of input. Options: --platform Android|IPhonePlayer|OSXEditor, --prefs FILE, --memory MB.
 */
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        var platform = RuntimePlatform.Android;
        string prefs = null;
        int memory = 0;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--platform") platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[i + 1]);
            else if (args[i] == "--prefs") prefs = args[i + 1];
            else if (args[i] == "--memory") memory = int.Parse(args[i + 1]);
        }
        Host.Start(platform, prefs, memory);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) Host.Execute(line);
        if (!Engine.QuitRequested) Application.Quit();
    }
}
