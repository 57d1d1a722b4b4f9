using UnityEngine;

public class SoundFXPrefab : MonoBehaviour {
	
	public	bool		isMusic;
	
	// Use this for initialization
	private void Start () {
		DontDestroyOnLoad(this);
		// When music is switched off, the clip never starts, so Update destroys this object on its
		// first frame.
		if(isMusic){
			if(SoundManager.GetMusic())
				audio.Play();
		}else{
			SoundManager.PlaySoundFX(gameObject);
		}
	}
	
	// Update is called once per frame
	private void Update () {
		if(!audio || !audio.isPlaying)
			Destroy(gameObject);
	}
}
