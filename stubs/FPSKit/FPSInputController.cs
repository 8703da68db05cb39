// Plain stand-in for the FPS kit's player (not the kit's code): the input state that the player acts
// on, its health, and what a bullet hands to ApplyDamage. It moves and turns; it draws and shoots nothing.
using UnityEngine;

public class FPSInputController : MonoBehaviour {
	public Vector2 walk;
	public Vector2 look;
	public bool firing;
	public bool zooming;
	public bool running;
	public bool jumping;
	public bool bareHand;
	public int gun;
	public int gunCount = 2;

	public void Move(Vector2 value) { walk = value; }
	public void Aim(Vector2 value) { look = value; }
	public void StopSwipe() { walk = Vector2.zero; }
	public void ReduceValues() { look *= 0.5f; }
	public void BulletPressed() { firing = true; }
	public void BulletReleased() { firing = false; }
	public void ZoomPressed() { zooming = true; }
	public void ZoomReleased() { zooming = false; }
	public void RunPressed() { running = !running; }
	public void JumpPressed() { jumping = true; }
	public void HandPressed() { bareHand = !bareHand; }
	public void ChangeGun() { gun = (gun + 1) % gunCount; }

	/// <summary>
	/// A swipe on the gun aims by the difference and fires; any other walks.
	/// </summary>
	public void Swipe(Vector2 diff, bool isGun = false) {
		if (isGun) {
			look = diff;
			firing = true;
		}
		else {
			walk = diff;
		}
	}

	public void StopGunSwipe() {
		firing = false;
		look = Vector2.zero;
	}

	// Walks on x and z and turns by yaw and pitch; a jump lasts one frame.
	void Update() {
		transform.position += new Vector3(walk.x, 0f, walk.y) * Time.deltaTime;
		Vector3 e = transform.eulerAngles;
		transform.eulerAngles = new Vector3(e.x - look.y * Time.deltaTime, e.y + look.x * Time.deltaTime, 0f);
		jumping = false;
	}
}

public class CharacterSystem : MonoBehaviour {
	public int health = 100;

	/// <summary>
	/// At 0 health the player dies and the game is over.
	/// </summary>
	public void ApplyDamage(int damage, Vector3 velocity, string id) {
		if (health <= 0) return;

		health -= damage;
		if (health <= 0) {
			health = 0;
			GameController.SharedController().HideGameUI();
			GameController.SharedController().CheckForGameOverAd();
		}
	}
}

public class DamagePackage {
	public int Damage;
	public Vector3 Position;
	public Vector3 Normal;
}
