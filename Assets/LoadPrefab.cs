/*
 * Replaces this placeholder with a clone of prefab at the same position, rotation and parent, then
 * destroys the placeholder.
 */
using UnityEngine;

public class LoadPrefab : MonoBehaviour {
	
	public GameObject prefab;
	
	void Start () {
		GameObject clone = (GameObject)(Instantiate(prefab, transform.position, transform.rotation));
		clone.transform.parent = transform.parent;
		Destroy(gameObject);
	}
	
}
