/*
 * Drives the game from text commands on standard input. Main calls Start once, which resets the
 * host for the game's assembly, opens the prefs file, sets a 320 by 480 screen at 163 dpi, loads
 * the scene and runs two frames. Each input line then goes to Run until input ends or the game
 * asks to quit, and Host.Quit ends the run. Each frame stands for 0.02 seconds, and each pointer
 * event is followed by one frame unless a quit is pending.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The host's commands: it runs the game's frames, takes mouse and touch input and shows what a frame drew.
public static class Player
{
    public static void Start(string prefsFile)
    {
        Host.Reset(typeof(GameScene).Assembly);
        Host.SetPrefsFile(prefsFile);
        Host.SetScreen(320, 480, 163);
        GameScene.Load();
        Wait(0.04f);
    }

    // Runs one command line; false once the game has stopped.
    public static bool Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float[] n = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "wait":
                Wait(n[0]);
                break;
            case "click":
                Frame(n[0], n[1], true, false);
                Frame(n[0], n[1], false, false);
                break;
            case "drag":
            case "swipe":
                // Only swipe passes touch as true, and it does so for every frame of the gesture,
                // including the release.
                bool touch = words[0] == "swipe";
                // n[4] is the step count. With 4 steps from (0,0) to (8,0), the pointer is held at
                // x 0, 2, 4, 6 and 8 and then released at 8, so the gesture takes n[4] + 2 frames.
                for (int i = 0; i <= n[4]; i++)
                    Frame(n[0] + (n[2] - n[0]) * i / n[4], n[1] + (n[3] - n[1]) * i / n[4], true, touch);
                Frame(n[2], n[3], false, touch);
                break;
            case "screen":
                Host.Shown().ForEach(Console.WriteLine);
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
        return !Host.QuitRequested;
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / 0.02f) && !Host.QuitRequested; i++) Host.Frame();
    }

    static void Frame(float x, float y, bool down, bool touch)
    {
        Host.Pointer(x, y, down, touch);
        if (!Host.QuitRequested) Host.Frame();
    }

    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "playerprefs.txt");
        string line;
        while ((line = Console.ReadLine()) != null && Run(line)) { }
        Host.Quit();
    }
}
