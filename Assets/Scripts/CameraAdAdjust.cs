/*
 * Sets this object's local x rotation to 17.3 degrees on Awake and keeps its y and z angles.
 */
using UnityEngine;

public class CameraAdAdjust : MonoBehaviour {
	
	void Awake(){
		
		Vector3 tmpRot = transform.localEulerAngles;
		tmpRot.x = 17.3f;
		transform.localEulerAngles = tmpRot;
	}
}
