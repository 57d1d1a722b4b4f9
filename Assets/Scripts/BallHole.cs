/*
 * A hole marker that hides the ball when it starts and destroys itself on game reset, game over or
 * the pause broadcast.
 */
using UnityEngine;

public class BallHole : MonoBehaviour {

    void Start()
    {
        Ball.instance.HideBall();
    }

    public void ResetGame(bool newFrame)
    {
        Destroy(gameObject);
    }

    public void GameOver()
    {
        Destroy(gameObject);
    }
	
	public void DoGamePauseBroadcast(){
		
		Destroy(gameObject);
	}
}
