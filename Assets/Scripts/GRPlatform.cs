/*
 * Removes itself on Awake: RemoveObject returns false, so only this component is destroyed and the
 * GameObject stays.
 */
using UnityEngine;

public class GRPlatform : MonoBehaviour
{

    void Awake()
    {
        if (RemoveObject())
        {
            DestroyObject(gameObject);
        }
        else
        {
            DestroyObject(this);
        }

    }
	
	public bool RemoveObject(){
		
		return false;
	}
	
}
