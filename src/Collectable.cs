/*
 * Works as a trigger pickup. When the Player enters, it records the flag type, unless the type is
 * kCollectableNone, and refreshes the collection panel. It then hides the object and destroys it
 * after its sound.
 */
using UnityEngine;

public class Collectable : MonoBehaviour {

	public Constants.CollectableType type;

	// Use this for initialization
	void Start () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.transform.tag.Equals("Player")){

			if(type != Constants.CollectableType.kCollectableNone)
			{
				Controller.SetFlagCollected(type);
				GameController.SharedController().flagCollection.UpdateValues();
			}

			collider.enabled = false;
			renderer.enabled = false;

			// The destroy delay is 0.1 s when there is no AudioSource. Otherwise it is the clip
			// length, so the sound is not cut short.
			float sfxTime = 0.1f;
			if(audio)
			{
				audio.Play();
				sfxTime = audio.clip.length;
			}

			Destroy(gameObject, sfxTime);

		}
	}
}
