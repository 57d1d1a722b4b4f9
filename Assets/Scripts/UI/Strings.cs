// The ids of the texts that the menus and the game show; StringTable holds the texts.
public class Strings
{
    /// <summary>
    /// Ids run from 0 to 34 without gaps, and each has an entry in StringTable. A new id needs a
    /// text there too, or StringTable.Get throws for it.
    /// </summary>
    public const int PLAY = 0;
    public const int TITLE_SETTINGS = 1;
    public const int SOUND_EFFECTS = 2;
    public const int LEGAL_LINE = 3;
    public const int TITLE_PAUSE = 4;
    public const int RESUME = 5;
    public const int MAIN_MENU = 6;
    public const int YOUR_SCORE = 7;
    public const int PLAY_AGAIN = 8;
    public const int LOCAL = 9;
    public const int STATS = 10;
    public const int TAB_THEMES = 11;
    public const int GAME_MODE_CLASSIC = 12;
    public const int GAME_MODE_ARCADE = 13;
    public const int WAITING_FOR_SERVER = 14;
    public const int STAT_STRIKES = 15;
    public const int LOCAL_SCORE = 16;
    public const int STAT_GAMES_PLAYED = 17;
    public const int STAT_PERFECT = 18;
    public const int STAT_AVG_SCORE = 19;
    public const int STAT_DESCRIPTION = 20;
    public const int THEME_UNLOCK_CONFIRM = 21;
    public const int YES = 22;
    public const int NO = 23;
    public const int THEME_UNLOCK_INFO = 24;
    /// <summary>
    /// The singular wording of THEME_UNLOCK_INFO, "coin" instead of "coins".
    /// </summary>
    public const int THEME_UNLOCK_INFO_1 = 25;
    public const int NOTE_DEFAULT = 26;
    public const int YOU = 27;
    public const int FRAME = 28;
    public const int PICK_UP_BALL = 29;
    public const int ROLL_BALL = 30;
    public const int SPIN_BALL = 31;
    /// <summary>
    /// The texts of ARCADE_SCORE and ARCADE_BALLS end in a space, ready for a number to follow.
    /// </summary>
    public const int ARCADE_SCORE = 32;
    public const int ARCADE_BALLS = 33;
    public const int ARCADE_HELP = 34;
}
