using UnityEngine;

// This class is for loading pins that are part of the saved scene.
// It prevents Unity from failing during scene import due to circular dependency.
public class LoadPinPrefab : MonoBehaviour
{    	
	public int pinID;
	
	void Start ()
	{
        // PinManager.instance must exist by Start; the pin takes this placeholder's pose.
        GameObject pinObj = (GameObject) Instantiate(PinManager.instance.pinPrefab, transform.position, transform.rotation);
        Pin thePin = (Pin) pinObj.GetComponent("Pin");
        thePin.transform.parent = transform.parent;
        thePin.pinID = pinID;
        // Random pitch from 0.8 to 1.0 varies each pin's sound.
        thePin.audio.pitch = Random.Range(0.8f, 1.0f);
        
        // The placeholder removes itself once the real pin exists.
        Destroy(gameObject);
	}
	
    void OnDrawGizmos()
    {
        Gizmos.color = Color.white;
        Gizmos.DrawSphere(transform.position, 0.05f);
    }
}
