using UnityEngine;

public class SpeedDisplay : MonoBehaviour {
	public GameObject ball;
	
	// Use this for initialization
	private void Start () {
		guiText.font.material.color = Color.black;
	}
	
	// Update is called once per frame
	private void Update () {
		// Shows the raw, unrounded speed; the ball must have a Rigidbody.
		guiText.text=string.Empty+ ball.rigidbody.velocity.magnitude;
	}
}
