/*
 * Same ranked score-and-strikes table as the arcade board, but twelve entries long and stored
 * under a different key prefix. Both arrays are created and loaded in Start, which must run before
 * any read or submission.
 */
using UnityEngine;
public class LocalLeaderboard : MonoBehaviour {
	
	public static LocalLeaderboard instance;
	private static string PREF_PREFIX = "v1_1local";

	public static int TOP_COUNT = 12;

	private int[] scores;
	private int[] strikes;

	void Awake(){
		if(!instance){
			instance = this;
		}
	}
	void Start () {
		scores = new int[TOP_COUNT];
		strikes = new int[TOP_COUNT];
		LoadScores();
	}

	void LoadScores(){
		for(int i = 0; i < TOP_COUNT; i++){
			// PlayerPrefs returns 0 for a missing key, so a first run starts with twelve zero
			// entries.
			scores[i] = PlayerPrefs.GetInt(PREF_PREFIX + "score" + i);
			strikes[i] = PlayerPrefs.GetInt(PREF_PREFIX + "strikes" + i);
		}
	}

	void SaveScores(){
		for(int i = 0; i < TOP_COUNT; i++){
			PlayerPrefs.SetInt(PREF_PREFIX + "score" + i , scores[i]);
			PlayerPrefs.SetInt(PREF_PREFIX + "strikes" + i , strikes[i]);
		}
	}

	public int GetScoreAt(int index){
		return scores[index];
	}

	public int GetStrikesAt(int index){
		return strikes[index];
	}

	public void SubmitScore(int score, int strikes){
		for(int i = 0; i < TOP_COUNT; i++){
			if(score >= scores[i]){
				InsertNewScoreAt(i, score, strikes);
				SaveScores();
				break;
			}
		}
	}

	public void InsertNewScoreAt(int index, int score, int strike){
		// For example, inserting at index 2 moves entries 2 to 10 into slots 3 to 11, and the old
		// entry at 11 is dropped.
		for(int i = TOP_COUNT - 1; i > index; i--){
			scores[i] = scores[i-1];
			strikes[i] = strikes[i-1];
		}
		scores[index] = score;
		strikes[index] = strike;
	}
}
