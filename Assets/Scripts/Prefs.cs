/*
 * Holds the string keys shared across the game: preference keys, leaderboard names, Flurry
 * analytics event names, and coin and theme keys. The score managers pass them to GRScoreInt.Save,
 * GRLeaderboard.GetLeaderboardByName and GRFlurry.logEvent. Changing a value moves stored data or
 * analytics to a new key, and anything recorded under the old name no longer matches.
 */
using UnityEngine;

public class Prefs
{
    /// <summary>
    /// Both score managers save the finished game's total under PREF_GAME_TOTAL, so only the last
    /// game's total is kept.
    /// </summary>
    public static string PREF_GAME_MODE = "gameMode";
    public static string PREF_GAME_TOTAL = "gameTot";    
    public static string PREF_THEME = "gameTheme";

    /// <summary>
    /// Classic mode uses LOCAL_LEADERBOARD and arcade mode uses ARCADE_LEADERBOARD, and both boards
    /// are submitted to the server.
    /// </summary>
    public static string LOCAL_LEADERBOARD = "local";
    public static string ARCADE_LEADERBOARD = "arcade";
    
    // Flurry
    public static string FLURRY_GAMES_PLAYED = "GamesPlayed";
    public static string FLURRY_ARCADE_GAMES_PLAYED = "ArcadeGamesPlayed";
    /// <summary>
    /// Strikes are logged under separate event names for classic and arcade.
    /// </summary>
    public static string FLURRY_STRIKE = "Strikes";
    public static string FLURRY_ARCADE_STRIKE = "ArcadeStrikes";
    public static string FLURRY_SPARE = "Spares";
    public static string FLURRY_TURKEY = "Turkeys";
    public static string FLURRY_SIX_PACK = "SixPacks";
    public static string FLURRY_PERFECT_GAME = "PerfectGames";
    public static string FLURRY_FACEBOOK = "FacebookConnect";
	public static string FLURRY_ADD_FRIEND_CLICK = "AddFriendClick";
	public static string FLURRY_FRIEND_COUNT = "NumberFriends";
    public static string FLURRY_BANNER_CLICK = "CustomBannerClicked";
    public static string FLURRY_GAME_AD_CLICK = "NewGameAdClicked";
    public static string FLURRY_WORLD_SCORE = "CheckedWorldScore";
    public static string FLURRY_LOCAL_SCORES = "LocalScoresTab";
    public static string FLURRY_SOUND_ADJUST = "SoundAdjusted";
    public static string FLURRY_PINS_KNOCKED = "PinsKnockedOver";
    public static string FLURRY_BOWLING_ROLLS = "BowlingRolls";
    public static string FLURRY_STATS_PAGE = "CheckedStats";
    public static string FLURRY_PIRATED = "Pirated";
    public static string FLURRY_GAME_STARTED = "GameStarted";
    public static string FLURRY_MORE_GAMES_BUTTON = "MoreGamesButton";
    public static string FLURRY_THEME_PLAYED = "ThemePlayed";
    public static string FLURRY_THEME_UNLOCKED = "ThemeUnlocked";

    public static string GAME_COINS = "gameCoins";
    public static string THEME_LOCKED = "themelock";
}
