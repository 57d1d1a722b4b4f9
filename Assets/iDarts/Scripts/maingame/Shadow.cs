/*
 * Hides the renderer on BallOutOfArea and shows it on ResetGame, whatever newFrame is.
 */
using UnityEngine;

public class Shadow : MonoBehaviour {
	public void BallOutOfArea(){
		gameObject.renderer.enabled = false;
	}
    
    public void ResetGame(bool newFrame){
		gameObject.renderer.enabled = true;
	}
}
