/*
 * Keeps on/off switches for sound effects and music in PlayerPrefs as 1 or 0, treating an unset
 * key as on. PlaySoundFX only plays the object's AudioSource when effects are on.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	
	public static SoundManager instance;
	
	private static string PREF_SOUND_EFFECTS = "psndfx";
	private static string PREF_MUSIC = "pmusic";
	
	// Use this for initialization
	private void Awake () {
		// Only the first instance to wake is kept, and later ones do not replace it.
		if(!instance)
			instance = this;
		
	}
	
	public static void PlaySoundFX(GameObject obj){
		if(obj.audio && SoundFX())
			obj.audio.Play();
	}
	
	public static void StopSoundFX(GameObject obj){
		if(obj.audio)
			obj.audio.Stop();
	}
	
	public static bool SoundFX(){
		bool o = true;
		if(PlayerPrefs.HasKey(PREF_SOUND_EFFECTS)){
			// Any stored value other than 1 counts as off.
			o = PlayerPrefs.GetInt(PREF_SOUND_EFFECTS) == 1;
		}
		return o;
	}
	
	public static void SetSoundFX(bool on){
		PlayerPrefs.SetInt(PREF_SOUND_EFFECTS, on?1:0);
	}
	
	public static bool GetMusic(){
		bool o = true;
		if(PlayerPrefs.HasKey(PREF_MUSIC)){
			o = PlayerPrefs.GetInt(PREF_MUSIC) == 1;
		}
		return o;
	}
	
	public static void SetMusic(bool on){
		PlayerPrefs.SetInt(PREF_MUSIC, on?1:0);
	}
}
