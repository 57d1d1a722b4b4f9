/*
 * Keeps running totals in PlayerPrefs, keyed by these name constants, with separate keys for
 * classic and arcade play.
 */
using UnityEngine;

public class GameStats : MonoBehaviour
{
    public static string STAT_GAMES_PLAYED = "statGamePlayed";
    public static string STAT_STRIKE = "statStrike";
    public static string STAT_PERFECT = "statPerfect";
    public static string STAT_TOTAL_SCORE = "statScore";

    public static string STAT_ARCADE_GAMES_PLAYED = "statArcadeGamePlayed";
    public static string STAT_ARCADE_STRIKE = "statArcadeStrike";
    public static string STAT_ARCADE_PERFECT = "statArcadePerfect";
    public static string STAT_ARCADE_TOTAL_SCORE = "statArcadeScore";
    
    public static void IncrementStat(string statName)
    {
        // GetInt gives 0 for a key that was never written, so the first increment stores 1.
        int track = PlayerPrefs.GetInt(statName) + 1;
        PlayerPrefs.SetInt(statName, track); 
    }       
    
    public static void AddToStat(string statName, int add)
    {
        // The amount is added as given; no range is checked.
        int track = PlayerPrefs.GetInt(statName) + add;
        PlayerPrefs.SetInt(statName, track);
    }
    
    public static int GetStat(string statName)
    {
        return PlayerPrefs.GetInt(statName);
    }
}
