// The start: does the host's part and no more. It creates the persistent managers as the first scene
// would, sets the level as the level menu would, loads the gameplay scene and runs frames. Each line
// on standard input is one input:
//   axis NAME VALUE    a joystick axis (Horizontal, Vertical)
//   hold NAME / release NAME   a virtual button (Up, Jump)
//   button KEY         taps a shown on-screen button (use, pickup, open, talk, help, Run ...)
//   wait SECONDS       runs the game for that long
//   quit
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        int level = args.Length > 0 ? int.Parse(args[0]) : Scenes.StartLevel;
        if (level != Scenes.StartLevel)
        {
            Console.Error.WriteLine("Only level " + Scenes.StartLevel + " is built by the start.");
            return 2;
        }
        Scenes.RegisterGameplay(Scenes.StartTasks());
        Scenes.Boot();
        Debug.Log("[host] levels unlocked: " + UserPrefs.unlockedLevels);
        Constants.selectedLevel = level;
        Constants.newLevelOrder = 0;
        Engine.LoadScene("Gameplay");

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] word = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (word.Length == 0 || word[0].StartsWith("#")) continue;
            switch (word[0])
            {
                case "axis": Engine.SetAxis(word[1], float.Parse(word[2], CultureInfo.InvariantCulture)); break;
                case "hold": Engine.SetButton(word[1], true); break;
                case "release": Engine.SetButton(word[1], false); break;
                case "button": if (!Scenes.Tap(word[1])) Console.Error.WriteLine("no button '" + word[1] + "' is shown"); break;
                case "wait": Engine.Run(float.Parse(word[1], CultureInfo.InvariantCulture)); break;
                case "quit": return 0;
                default: Console.Error.WriteLine("unknown input: " + line); break;
            }
        }
        return 0;
    }
}
