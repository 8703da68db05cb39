/*
 * Makes a person react to damage: hits spawn effects and call a linked police officer, and a kill
 * is counted with a ragdoll spawned. Called police chase the player and arrest within 3 units.
 */
using UnityEngine;

public class KTPeople : MonoBehaviour {
	public Constants.PeopleType type;

	public int health = 100;

	public GameObject HitFX;
	public GameObject ragdoll;

	public KTPeople policeToCall;
	private bool isCalled;
	private bool isArrested;

	private Rigidbody myRigidbody;
	private Transform myTransform;
	private Transform player;

	void Start() {
		isCalled = false;
		isArrested = false;
		myTransform = transform;

		if (type == Constants.PeopleType.kPeoplePolice) {
			myRigidbody = GetComponent<Rigidbody>();
		}
	}

	/// <summary>
	/// Update turns the officer toward the player and checks distance, while FixedUpdate drives the
	/// rigidbody forward at 5 units per second until arrest or death.
	/// </summary>
	void Update() {
		if (isCalled == true) {
			if (type == Constants.PeopleType.kPeoplePolice) {
				if (health > 0) {
					if (isArrested == false) {
						myTransform.LookAt(player.position);

						float dist = Vector3.Distance(myTransform.position, player.position);

						if (dist < 3f) {
							Arrest();
						}
					}
				}
			}
		}
	}

	void FixedUpdate() {
		if (isCalled == true) {
			if (type == Constants.PeopleType.kPeoplePolice) {
				if (health > 0) {
					if (isArrested == false) {
						myRigidbody.velocity = (myTransform.forward * 5f);	
					}
				}
			}
		}
	}

	public void ApplyDamage(DamagePackage pack) {
		// With health 100, Damage 30 leaves 70 and plays effects; Damage 120 leaves -20, clamped
		// to 0 before the kill is counted.
		health -= pack.Damage;

		if (health > 0) {
			ParticleFX(pack.Position, pack.Normal);

			if (policeToCall != null) {
				policeToCall.Help();
			}
		}
		else {
			//enemy is killed
			GameController.SharedController().UpdateKills();
			health = 0;

			//instantiate ragdoll
			Instantiate(ragdoll, transform.position, Quaternion.Euler(-10f, transform.eulerAngles.y, transform.eulerAngles.z));

			//destroy object
			Destroy(gameObject);
		}
	}

	void ParticleFX(Vector3 position, Vector3 normal) {
		if (HitFX) {
			GameObject hit = (GameObject) Instantiate(HitFX, position, Quaternion.identity);
			hit.transform.forward = normal;
			Destroy(hit,3f);
		}
	}

	/// <summary>
	/// Only police respond, and only on the first call; repeat calls change nothing.
	/// </summary>
	public void Help() {
		if (type == Constants.PeopleType.kPeoplePolice) {
			if (isCalled == false) {
				player = GameObject.FindGameObjectWithTag("Player").transform;
				isCalled = true;
				print("help called");
				animation.CrossFade("Run");
			}
		}
	}

	void Arrest() {
		isArrested = true;
		myRigidbody.velocity = Vector3.zero;
		animation.CrossFade("Idle");
		print("arrested");

		CharacterSystem player_system = player.GetComponent<CharacterSystem>();
		player_system.ApplyDamage(100, Vector3.forward, string.Empty);
	}
}
