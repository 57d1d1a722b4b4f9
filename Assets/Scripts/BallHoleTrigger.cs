/*
 * When the ball enters this trigger, holePrefab is spawned at the ball's position and parented
 * under RootGameObject's transform.
 */
using UnityEngine;

public class BallHoleTrigger : MonoBehaviour
{

    public GameObject holePrefab;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == Ball.instance.gameObject)
        {
            GameObject newHole = (GameObject)Instantiate(holePrefab, Ball.instance.transform.position, Quaternion.identity);
            newHole.transform.parent = RootGameObject.instance.transform;
        }

    }
	
	/// <summary>
	/// Receives the pause broadcast and does nothing.
	/// </summary>
	public void DoGamePauseBroadcast(){
		
	}
}
