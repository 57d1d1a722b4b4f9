/*
 * Holds the English text of each Strings id in one static dictionary. Get returns an id's text,
 * and the three-argument Get fills in a placeholder such as <credits> by plain replacement.
 */
using System.Collections.Generic;

// The English texts of the ids in Strings.
public class StringTable
{
    /// <summary>
    /// The initializer adds entries one by one, so a repeated id throws when the class is first
    /// used; each id may appear only once.
    /// </summary>
    private static Dictionary<int, string> texts = new Dictionary<int, string>
    {
        { Strings.PLAY, "Play" },
        { Strings.TITLE_SETTINGS, "Settings" },
        { Strings.SOUND_EFFECTS, "Sound Effects" },
        { Strings.LEGAL_LINE, "Doodle Bowling. All rights reserved." },
        { Strings.TITLE_PAUSE, "Paused" },
        { Strings.RESUME, "Resume" },
        { Strings.MAIN_MENU, "Main Menu" },
        { Strings.YOUR_SCORE, "Your Score" },
        { Strings.PLAY_AGAIN, "Play Again" },
        { Strings.LOCAL, "Local" },
        { Strings.STATS, "Stats" },
        { Strings.TAB_THEMES, "Themes" },
        { Strings.GAME_MODE_CLASSIC, "Classic" },
        { Strings.GAME_MODE_ARCADE, "Arcade" },
        { Strings.WAITING_FOR_SERVER, "Waiting for server..." },
        { Strings.STAT_STRIKES, "Strikes" },
        { Strings.LOCAL_SCORE, "Score" },
        { Strings.STAT_GAMES_PLAYED, "Games Played" },
        { Strings.STAT_PERFECT, "Perfect Games" },
        { Strings.STAT_AVG_SCORE, "Average Score" },
        { Strings.STAT_DESCRIPTION, "Your classic games" },
        { Strings.THEME_UNLOCK_CONFIRM, "Unlock this theme?" },
        { Strings.YES, "Yes" },
        { Strings.NO, "No" },
        { Strings.THEME_UNLOCK_INFO, "You have <credits> coins. Each game you finish earns a coin to unlock themes." },
        { Strings.THEME_UNLOCK_INFO_1, "You have <credits> coin. Each game you finish earns a coin to unlock themes." },
        { Strings.NOTE_DEFAULT, "Thanks for playing Doodle Bowling!" },
        { Strings.YOU, "You" },
        { Strings.FRAME, "Frame" },
        { Strings.PICK_UP_BALL, "Pick up the ball" },
        { Strings.ROLL_BALL, "Drag up to roll the ball" },
        { Strings.SPIN_BALL, "Swipe to spin the ball" },
        { Strings.ARCADE_SCORE, "Score: " },
        { Strings.ARCADE_BALLS, "Balls: " },
        { Strings.ARCADE_HELP, "Strikes earn extra balls" },
    };

    public static string Get(int id)
    {
        // An id without an entry throws KeyNotFoundException rather than returning null.
        return texts[id];
    }

    // The text with token replaced by value.
    public static string Get(int id, string token, string value)
    {
        // Every occurrence of token is replaced, matching case, and an empty token throws
        // ArgumentException. Get(Strings.THEME_UNLOCK_INFO, "<credits>", "3") gives "You have 3
        // coins. Each game you finish earns a coin to unlock themes."
        return Get(id).Replace(token, value);
    }
}
