/*
 * Destroys parentObj once this renderer is no longer visible to any camera.
 */
using UnityEngine;

public class EnemyRenderer : MonoBehaviour {

	public GameObject parentObj;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnBecameInvisible()
	{
		if(parentObj)
		{
			Destroy(parentObj);
		}
	}
}
