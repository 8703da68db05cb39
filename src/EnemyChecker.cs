/*
 * Every frame, checks the enemyLayer colliders within 25 units of this object's collider centre.
 * If any is tagged "Enemy", it shows GameController's zombie alert; otherwise it hides it.
 */
using UnityEngine;

public class EnemyChecker : MonoBehaviour {
	public LayerMask enemyLayer;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		bool zombieFound = false;
		// The layer mask filters the colliders first, and the tag check then narrows them further.
		// The loop stops at the first match.
		Collider[] c = Physics.OverlapSphere (collider.bounds.center, 25.0f, enemyLayer.value);

		for (int i = 0; i < c.Length; i++) {
			if(c[i].gameObject.tag.Equals("Enemy"))
			{
				zombieFound = true;
				break;
			}
		}

		if(zombieFound)
		{
			GameController.SharedController().ShowZombieAlert();
		}
		else
		{
			GameController.SharedController().HideZombieAlert();	
		}
	}
}
