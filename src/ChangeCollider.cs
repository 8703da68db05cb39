/*
 * One second after Start, resizes this object's BoxCollider to 130 by 130 on x and y and keeps its
 * z depth.
 */
using UnityEngine;
using System.Collections;

public class ChangeCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		StartCoroutine(AdjustCollider());
	}

	IEnumerator AdjustCollider()
	{
		yield return new WaitForSeconds(1f);

		BoxCollider bc = gameObject.GetComponent<BoxCollider>();

		bc.size = new Vector3(130, 130, bc.size.z);
	}
}
