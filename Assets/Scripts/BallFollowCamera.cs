/*
 * Moves this camera along x to follow a target while y and z stay at their starting values.
 * SetTarget stores the distance from the camera to the ball's start as targetDistance, and each
 * LateUpdate with a target smooths x toward a point that far from the target's x. ResetGame drops
 * the target and snaps the camera back to its start.
 */
using UnityEngine;

public class BallFollowCamera : MonoBehaviour {
	
	public static BallFollowCamera instance;
	
	public Transform target;
	
	public float targetDistance;
	
	private Transform thisTransform;
    private Vector3 startPos;
	
	public float smoothLag = 0.2f;
    public float maxSpeed = 20;
	
	private Vector3 smoothVelocity = Vector3.zero;
	
	private Vector3 tmpVector = new Vector3();
	private Vector3 currentPos = new Vector3();
	private Vector3 offset = new Vector3();
	private Vector3 newTargetPos = new Vector3();
	private Vector3 newPosition = new Vector3();
		
	void Awake () {
		if(!instance){
			instance = this;
		}
	}
	
	void Start () {
        thisTransform = transform;
		startPos = thisTransform.position;

        // SetTarget reads thisTransform, so it can only run after thisTransform is assigned above.
        if(target){
			SetTarget(target);
		}
	}
	
	void Apply () {

			tmpVector.x = target.position.x;
			tmpVector.y = startPos.y;
			tmpVector.z = startPos.z;
			ApplyPositionDamping (tmpVector);
		
	}
	
	
	void LateUpdate () {
		
		if(target){
			Apply();
		}
	}
	
	
	void ApplyPositionDamping (Vector3 targetCenter) {

		currentPos = thisTransform.position;
		
		offset = currentPos - targetCenter;
		      
		// This is the point targetDistance away along the current centre-to-camera line, and only
		// its x is used.
		newTargetPos = offset.normalized * targetDistance + targetCenter;
		
		// SmoothDamp with a smoothLag of 0.2 s and a maximum of 20 units/s, with smoothVelocity.x
		// carried between frames.
		newPosition.x = Mathf.SmoothDamp(currentPos.x, newTargetPos.x, ref smoothVelocity.x, smoothLag, maxSpeed);
		newPosition.z = targetCenter.z;
		newPosition.y = targetCenter.y;

		thisTransform.position = newPosition;
	}
	
	public void SetTarget(Transform newTarget) {
		target = newTarget;
		
		if(target){

            Vector3 diff = thisTransform.position - Ball.instance.startPos;
			targetDistance = diff.magnitude;
		}
	}

    public void ResetGame(bool newFrame)
    {
        target = null;
        thisTransform.position = startPos;
    }
}
