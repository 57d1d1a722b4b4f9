/*
 * Each LateUpdate snaps this object to targetTransform's position, after Update has moved the
 * target; with lockY set, the object keeps its starting height.
 */
using UnityEngine;

public class MatchPosition : MonoBehaviour {

	public Transform targetTransform;
	public bool lockY;
	
	private Transform thisTransform;
	private Vector3 startPos;
	private Vector3 setPosVect;

	void Start () {
		thisTransform = transform;
		startPos = thisTransform.position;
	}

	void LateUpdate () {
		thisTransform.position = targetTransform.position;
		if(lockY){
			setPosVect = thisTransform.position;
			setPosVect.y = startPos.y;
			thisTransform.position = setPosVect;
		}
	}

}
