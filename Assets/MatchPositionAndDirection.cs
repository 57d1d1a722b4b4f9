/*
 * Each LateUpdate moves this object to targetTransform and turns it to face along directionBody's
 * velocity.
 */
using UnityEngine;

public class MatchPositionAndDirection : MonoBehaviour {

	public Transform targetTransform;
	public Rigidbody directionBody;
	
	private Transform thisTransform;
	private Vector3 startPos;
	private Vector3 setPosVect;
	
	void Start () {
		thisTransform = transform;
		startPos = thisTransform.position;
	}
	
	void LateUpdate () {
		thisTransform.position = targetTransform.position;
		// LookRotation needs a nonzero direction, so a stopped body keeps its last heading.
		if ( directionBody.velocity != Vector3.zero )
			thisTransform.rotation = Quaternion.LookRotation ( directionBody.velocity );
	}
	/// <summary>
	/// Zeroes the y and z rotation and keeps only the x-axis angle.
	/// </summary>
	public void ResetGame ( bool newFrame ) {
		Vector3 setEuler = thisTransform.eulerAngles;
		setEuler.y = 0;
		setEuler.z = 0;
		thisTransform.eulerAngles = setEuler;
	}
}
