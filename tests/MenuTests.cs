/*
 * Checks the main menu from a fresh start: its buttons and tabs, the sound setting, exit, the
 * local scores and stats tabs, and buying themes with coins. Saved data is written through the
 * game's own classes and the game is then restarted, so each check reads the data back as it would
 * after a relaunch. Each click lands inside a shown rectangle, such as 290 70 inside the options
 * button at (272,52,40,40).
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// The tabs sit in the toolbar between y 334 and 360, and TOGGLE hits the sound toggle at
    /// (256,160,40,40).
    /// </summary>
    const string OPTIONS = "click 290 70", TOGGLE = "click 275 180", LOCAL_TAB = "click 50 345", STATS_TAB = "click 160 345";
    const string THEME_PAPER = "click 230 400", THEME_CHALKBOARD = "click 60 400", YES = "click 120 420", NO = "click 200 420";

    [Fact]
    public void StartShowsTheMainMenu()
    {
        Assert.Contains("MoPub createBanner", Printed);
        Assert.Contains("Flurry session", Printed);

        string shown = Shown();
        Assert.Contains("Button (60,160,200,50) \"Play\"", shown);
        Assert.Contains("Button (60,280,200,50) \"Exit\"", shown);
        Assert.Contains("Button (272,52,40,40) options black", shown);
        Assert.Contains("Toolbar (0,334,320,26) Local | Stats | [Themes]", shown);
        Assert.Contains("\"You have 0 coins.", shown);
    }

    [Fact]
    public void SettingsSwitchSoundEffectsOffForGood()
    {
        Run(OPTIONS, "wait 0.1");
        Assert.Contains("Label (20,67,280,100) \"Settings\"", Shown());
        Assert.Contains("\"Sound Effects\"", Shown());
        Assert.Contains("Toggle (256,160,40,40) on", Shown());

        string printed = Run(TOGGLE, "wait 0.1");
        Assert.Contains("Flurry event SoundAdjusted", printed);
        // The toggle's own click is silent because the toggle has just switched sound off;
        // switching sound back on after the restart plays the click.
        Assert.DoesNotContain("Sound click", printed);
        Assert.Contains("Toggle (256,160,40,40) off", Shown());

        Restart();
        Run(OPTIONS, "wait 0.1");
        Assert.Contains("Toggle (256,160,40,40) off", Shown());
        Assert.Contains("Sound click", Run(TOGGLE, "wait 0.1"));
        Run("click 290 70", "wait 0.1");
        Assert.Contains("\"Play\"", Shown());
    }

    [Fact]
    public void ExitEndsTheGame()
    {
        // Player.Run returns false for the click on Exit, which also asks the host to quit.
        Assert.False(Player.Run("click 160 300"));
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void LocalTabListsSavedScoresWithMedalsAndScrolls()
    {
        LocalLeaderboard.instance.SubmitScore(120, 3);
        LocalLeaderboard.instance.SubmitScore(187, 6);
        Restart();

        string printed = Run(LOCAL_TAB, "wait 0.1");
        Assert.Contains("Flurry event LocalScoresTab", printed);
        string shown = Shown();
        // Entries run right to left, best first: 187, with its 6 strikes, is at x 252 and 120 is
        // at x 189. With only two entries, the medals are gold and silver with no bronze.
        Assert.Contains("Box (252,370,58,60) \"Strikes\\n6\\n\\nScore\\n\\n\"", shown);
        Assert.Contains("Label (252,370,58,60) \"187\"", shown);
        Assert.Contains("Label (189,370,58,60) \"120\"", shown);
        Assert.Contains("medal gold", shown);
        Assert.Contains("medal silver", shown);
        Assert.DoesNotContain("medal bronze", shown);

        // A 100 px swipe to the right scrolls the strip, so the best entry leaves its slot.
        Run("swipe 60 400 160 400 5", "wait 0.2");
        Assert.DoesNotContain("Label (252,370,58,60) \"187\"", Shown());
    }

    [Fact]
    public void StatsTabShowsSavedStats()
    {
        GameStats.AddToStat(GameStats.STAT_GAMES_PLAYED, 2);
        GameStats.AddToStat(GameStats.STAT_TOTAL_SCORE, 301);
        GameStats.AddToStat(GameStats.STAT_STRIKE, 9);
        GameStats.IncrementStat(GameStats.STAT_PERFECT);
        Restart();

        Assert.Contains("Flurry event CheckedStats", Run(STATS_TAB, "wait 0.1"));
        // The stats read 2 games, 1 perfect game, 9 strikes, and an average of 301 / 2 = 150.5,
        // shown as 150.
        Assert.Contains("Label (10,370,300,60) \"2\\n1\\n9\\n150\"", Shown());
    }

    /// <summary>
    /// Writes the coin count under the game's coin key, then restarts so that the menu reads it.
    /// </summary>
    void SaveCoins(int coins)
    {
        Score(coins).Save(Prefs.GAME_COINS);
        Restart();
    }

    [Fact]
    public void ThemeIsBoughtWithCoinsAndKept()
    {
        SaveCoins(3);
        // The label shows 2, which is what the unlock below takes: 3 coins become 1.
        Assert.Contains("Label (-30,410,40,20) \"2\"", Shown());

        Run(THEME_CHALKBOARD, "wait 0.1");
        Assert.Contains("Box (5,370,312,80) \"Unlock this theme?\"", Shown());
        // Declining keeps both the lock and the coins.
        Run(NO, "wait 0.1");
        Assert.Contains("theme lock", Shown());
        Assert.Contains("\"You have 3 coins.", Shown());

        Run(THEME_CHALKBOARD, "wait 0.1");
        Assert.Contains("Flurry event ThemeUnlocked1", Run(YES, "wait 0.1"));
        Assert.Contains("\"You have 1 coin.", Shown());
        // The options icon turns white on the chalkboard background and black on paper.
        Assert.Contains("options white", Shown());
        Assert.Equal("Background Chalkboard", MenuGUI.instance.backgroundRenderer.sharedMaterial.mainTexture.name);

        Run(THEME_PAPER, "wait 0.1");
        Assert.Contains("options black", Shown());
        Assert.Equal("Background Paper", MenuGUI.instance.backgroundRenderer.sharedMaterial.mainTexture.name);
        Run(THEME_CHALKBOARD, "wait 0.1");
        Assert.Contains("options white", Shown());

        Restart();
        Assert.DoesNotContain("theme lock", Shown());
        Assert.Contains("options white", Shown());
        Assert.Contains("\"You have 1 coin.", Shown());
        Assert.Contains("Flurry event ThemePlayed1", Run("click 160 185", "wait 0.1"));
    }

    [Fact]
    public void TooFewCoinsBuyNothingAndTheStripScrolls()
    {
        // One coin is less than the 2 the chalkboard costs, so tapping it brings up no prompt.
        SaveCoins(1);
        Run(THEME_CHALKBOARD, "wait 0.1");
        Assert.DoesNotContain("Unlock this theme?", Shown());
        Assert.Contains("DrawTexture (-30,370,170,60) preview Chalkboard", Shown());

        Run("swipe 20 400 120 400 5");
        Assert.DoesNotContain("DrawTexture (-30,370,170,60) preview Chalkboard", Shown());
        Assert.True(ThemeManager.instance.IsThemeLocked(1));
    }
}
