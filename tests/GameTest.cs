using System;
using System.IO;
using UnityEngine;

// Plays the game as the player does, from the start's scene, catching what it prints.
public class GameTest : IDisposable
{
    protected readonly string prefsFile = Path.GetTempFileName();
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    public GameTest()
    {
        // GetTempFileName creates the file, so it is deleted here to start the game with no saved
        // prefs.
        File.Delete(prefsFile);
        Console.SetOut(output);
        Player.Start(prefsFile);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefsFile);
    }

    protected void Restart()
    {
        Host.Quit();
        Player.Start(prefsFile);
    }

    // All that the game printed since its first start.
    protected string Printed => output.ToString();

    // Runs the commands and returns what the game printed meanwhile.
    protected string Run(params string[] lines)
    {
        // Printed only grows, so what lies past its old length is this call's output.
        int from = Printed.Length;
        foreach (string line in lines) Player.Run(line);
        return Printed.Substring(from);
    }

    protected static string Shown() => string.Join("\n", Host.Shown());

    protected static GRScoreInt Score(int value)
    {
        GRScoreInt score = new GRScoreInt();
        score.score = value;
        return score;
    }

    // Runs frames until the screen shows the text, for at most the given seconds.
    protected static bool WaitFor(string text, float seconds)
    {
        // The steps are 0.02 seconds each, so 4 seconds is about 200 frames.
        for (float t = 0; t < seconds; t += 0.02f)
        {
            Player.Run("wait 0.02");
            if (Shown().Contains(text)) return true;
        }
        return false;
    }
}
