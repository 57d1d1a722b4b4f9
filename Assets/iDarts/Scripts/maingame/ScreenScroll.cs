using UnityEngine;

public class ScreenScroll : MonoBehaviour {
	private int rightStickTouchId = -1;
	public float multiplier = 0.3f;
	public bool touchDown;
	public float horizInput;
	public float vertInput;
	private bool newDir;

	private float lastMove;
	private float slowDownSpeed = 4.0f;	//the way this script works the velocity goes to very small numbers though it still doesn't get 
										//close to zero. this speed is used to remove the remaining residual velocity after 0.25 seconds
	
	public Rect touchRect = new Rect(0,0,0,0);
	
	private void Update () {
		for(int i = 0; i < Input.touchCount; i++){
			Touch t = Input.GetTouch(i);
			
			if(t.phase == TouchPhase.Began){
				// Only finger 0 can start a pan, and only while no pan is active.
				if(!touchDown && t.fingerId == 0){
					//if the user has defifned a screen rect for the pan area use it otherwise pan on any point of the screen
					if(touchRect.width == 0 || touchRect.Contains(t.position)){
						touchDown = true;
						rightStickTouchId = t.fingerId;
					}
				}
			}else if(t.phase ==  TouchPhase.Moved){
				if(touchDown && rightStickTouchId == t.fingerId){
					// The first move after a release discards leftover drift, so a new swipe
					// starts from zero.
					if(newDir){
						horizInput = 0;
						vertInput = 0;
						newDir = false;
					}
					lastMove = Time.time;
					float x = t.deltaPosition.x * multiplier;
					horizInput += x;
					float y = t.deltaPosition.y * multiplier;
					vertInput += y;
				}
			}else if(t.phase == TouchPhase.Stationary){
				if(touchDown && rightStickTouchId == t.fingerId){
					//slowdown quite quickly to reduce the time taken when darts are simply slowing to a halt
					if(Application.isEditor){
						float diff = Time.time- lastMove;
						if(diff > 0.1){
							horizInput = Mathf.Lerp(horizInput, 0, Time.deltaTime * slowDownSpeed*4);
							vertInput = Mathf.Lerp(vertInput, 0, Time.deltaTime * slowDownSpeed*4);
						}else{
							horizInput = Mathf.Lerp(horizInput, 0, Time.deltaTime * slowDownSpeed);
							vertInput = Mathf.Lerp(vertInput, 0, Time.deltaTime * slowDownSpeed);
						}
					}else{
						horizInput = Mathf.Lerp(horizInput, 0, Time.deltaTime * slowDownSpeed*4);
						vertInput = Mathf.Lerp(vertInput, 0, Time.deltaTime * slowDownSpeed*4);
					}
				}
			}else if(t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled){
				if(touchDown && rightStickTouchId == t.fingerId){
					touchDown = false;
					rightStickTouchId = -1;
					newDir = true;
				}
			}
		}
		
		// Released input eases toward zero. At 60 fps, about 7% goes each frame (4/60), so it
		// never reaches exactly zero.
		if(!touchDown){
			horizInput = Mathf.Lerp(horizInput, 0, Time.deltaTime * slowDownSpeed);
			vertInput = Mathf.Lerp(vertInput, 0, Time.deltaTime * slowDownSpeed);
		}
	}

}
