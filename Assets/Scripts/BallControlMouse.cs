/*
 * Mouse version of ball control: a left click whose raycast hits the ball picks it up, each later
 * frame records the cursor and drags the ball while the button is held, and releasing puts the
 * ball and the lane back down.
 */
using UnityEngine;

public class BallControlMouse : BallControlBase {

    private RaycastHit hit;
    private Ray ray;
	
	void Update () {
		
		if(Input.GetMouseButtonDown(0)){
            if (!touchDown)
            {
                ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                if (Physics.Raycast(ray, out hit, 100, layerMask_ball) && hit.transform.gameObject == Ball.instance.gameObject)
                {

                    touchDown = true;
                    // Clearing starts a fresh swipe window for this drag.
                    lastPositions.Clear();
                    Ball.instance.PickUpBall(true);
					LaneController.instance.PickUpBall(true);
                }
            }
		}
		
		if (touchDown) {
			
			// A position is recorded every held frame, including the release frame.
			PushNewPosition(Input.mousePosition);
			
			if(Input.GetMouseButtonUp(0)){
                Ball.instance.PickUpBall(false);
				LaneController.instance.PickUpBall(false);
				
				touchDown = false;
			}else if(Input.GetMouseButton(0)){

                Ball.instance.UpdateBallPosition(Input.mousePosition);
				
			}
			
		}
		
	}
}
