/*
 * Keeps one best local score per named leaderboard in PlayerPrefs, through GRScoreInt. Each
 * instance adds itself to a static list on Awake and removes itself on OnDestroy, so
 * GetLeaderboardByName only finds boards that are still alive. Awake builds the storage prefix
 * from leaderBoardName and loads the saved score. That score stays null until a first save.
 */
using UnityEngine;
using System.Collections;                      
                        
public class GRLeaderboard : MonoBehaviour
{           
    /// <summary>
    /// Shared by every instance and created by whichever Awake runs first.
    /// </summary>
    private static ArrayList leaderboards;
    public string serverLeaderboardKey;
    public string leaderBoardName;
    private string gamecenterLeaderboard = "doodle.highscore";
    public int count = 1;       // When multiple player gets the same score. First comer, first serve.   
    public bool isLocal = true; // Score is saved locally.
    private GRScoreInt localScore;        
    private string localScorePrefix;
    
    void Awake()
    {
        if(leaderboards == null) {
            leaderboards = new ArrayList();
        }                    
        
        leaderboards.Add(this);        
        // Built from the value leaderBoardName has when Awake runs, so the saved score stays under
        // that prefix even if the name changes later.
        localScorePrefix = "local" + leaderBoardName;
        LoadTable();
    }

    void OnDestroy()
    {
        leaderboards.Remove(this);
    }

    public GRScoreInt GetScore()    
    {       
        return localScore;
    }
    
    public void SetScore(GRScoreInt si)
    {
        localScore = si;   
    }
    
    private void SaveTable()
    {
        if(localScore != null)        
            localScore.Save(localScorePrefix);               
    }
    
    private void LoadTable()
    {
        localScore = GRScoreInt.Get(localScorePrefix);
    }    
    
    // Returns true if successfully submitted.    
    public bool SubmitScore(GRScoreInt grScore)
    {
        if(isLocal)
        {       
            // A higher score replaces the stored object itself and restarts the tie counter at 1.
            // An equal score keeps the object and counts one more tie. Example: with 120 stored at
            // counter 1, submitting 120 gives counter 2 and returns true, while submitting 90
            // saves nothing and returns false.
            if(localScore == null || grScore.score > localScore.score) 
            {
                localScore = grScore;
                localScore.counter = 1;
                localScore.submitted = false;  
                SaveTable();  
                return true;              
            }
            else if(grScore.score == localScore.score)
            {               
                localScore.counter++;
                localScore.submitted = false;
                SaveTable();
                return true;
            }         
        }
        
        // Also reached whenever isLocal is false, so non-local boards never accept a score here.
        return false;
    }
    
    public void SubmitToServer()
    {    
        if(localScore != null) {
            // GRGameCenter.ReportScore has an empty body, so nothing is sent.
            GRGameCenter.ReportScore(localScore.score, gamecenterLeaderboard);        
        }
    }    
    
    public void ResetScore()
    {
        localScore.score = 0;
        localScore.counter = 0;
        localScore.submitted = false;
        SaveTable();
    }
    
    public static GRLeaderboard GetLeaderboardByName(string boardName)
    {
        // A linear scan. If two live boards share a name, the one registered first wins.
        foreach(GRLeaderboard lb in leaderboards) {
            if(lb.leaderBoardName == boardName) {
                return lb;
            }
        }
        
        return null;
    }    
}
