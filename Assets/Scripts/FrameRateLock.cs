using UnityEngine;

public class FrameRateLock : MonoBehaviour {
	
	public float frameRate = 22;
	
	float oldTime;
	float deltaTime;
	float curTime;
	
	// Use this for initialization
	void Start () {
		deltaTime = 1.0f / frameRate;
		oldTime = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update () {
		
		curTime = Time.realtimeSinceStartup;
		
		// Spins on real time until 1/frameRate has passed, which is about 45 ms at 22. The main
		// thread is blocked while it waits.
		while((curTime - oldTime) < deltaTime){
			curTime = Time.realtimeSinceStartup;
		}
		
		oldTime = Time.realtimeSinceStartup;
		
	}
}
