/*
 * Stops the follow camera when it enters this trigger by clearing its target.
 */
using UnityEngine;
using System.Collections;

public class CameraStopTrigger : MonoBehaviour
{

    public Transform watchPosition;
    public float moveToWatchSpeed = 2;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == BallFollowCamera.instance.gameObject)
        {
            // With no target, BallFollowCamera.LateUpdate skips Apply until a new target is set.
            BallFollowCamera.instance.target = null;
        }
    }
	
	IEnumerator MoveCameraToWatch(){
		
		Vector3 startPos = BallFollowCamera.instance.transform.position;
		
		float timer = 0;
		
		while(timer <= 1){
			BallFollowCamera.instance.transform.position = Vector3.Lerp(startPos, watchPosition.position, timer);
			
			yield return 0;
			
			timer += Time.deltaTime * moveToWatchSpeed;
		}
		
	}
}
