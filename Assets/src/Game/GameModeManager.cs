/*
 * On Awake, loads the saved mode into the static gameMode, or falls back to CLASSIC when nothing
 * is saved.
 */
using UnityEngine;

public class GameModeManager : MonoBehaviour
{
    public static int gameMode;
    
    public static int CLASSIC = 0;
    public static int ARCADE = 1; 
    
	// Use this for initialization

	void Awake() 
    {   
        if(PlayerPrefs.HasKey(Prefs.PREF_GAME_MODE))        
            gameMode = PlayerPrefs.GetInt(Prefs.PREF_GAME_MODE);                    
        else        
            gameMode = CLASSIC;                               
	}	
}
