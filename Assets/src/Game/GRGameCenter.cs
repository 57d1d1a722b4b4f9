/*
 * Stands in for a Game Center bridge. Awake destroys its own GameObject at once, the queries
 * report no availability, no authentication and an empty id, and the reporting methods do nothing.
 */
using UnityEngine;

public class GRGameCenter : MonoBehaviour 
{
	static GRGameCenter grGameCenter = null;
    public static bool isFirstStart = false;

	void Awake() {
		DestroyImmediate (gameObject);
	}	

    public static bool IsGameCenterAvailable() {
        return false;
    }

    public static void AuthenticateLocalPlayer() {
        isFirstStart = false;
    }

    public static bool IsPlayerAuthenticated() {
        return false;
    }
    public static string PlayerIdentifier() {
        return "";
    }

    public static void ReportScore(int score, string categoryId) {

    }

    public static void ShowLeaderboard() {
        
    }
}
