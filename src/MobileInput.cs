using System;
using UnityEngine;

/// <summary>
/// Swipe input. A swipe starting on the gun fires; a swipe starting anywhere else moves the player.
/// </summary>
public class MobileInput : MonoBehaviour {
	public LayerMask gunLayer;

	private FPSInputController fpsInput;

	private Vector2 moveStartingPos;
	private Vector2 gunStartingPos;

	private bool isDragging;
	private bool isGunSelected;

	private int movingTouchIndex;
	private int gunTouchIndex;

	private Vector2 lastPos;

	// Use this for initialization
	void Start () {
		fpsInput = gameObject.GetComponent<FPSInputController>();

		moveStartingPos = Vector2.zero;
		gunStartingPos = Vector2.zero;

		isDragging = false;
		isGunSelected = false;

		movingTouchIndex = -1;
		gunTouchIndex = -1;
	}

	void Update() {
		// All input is ignored while paused.
		if (Time.timeScale == 0)
			return;

		if (Application.platform == RuntimePlatform.Android ||
		    Application.platform == RuntimePlatform.IPhonePlayer) {

			//mobile device
			for (int i = 0; i < Input.touches.Length; i++) {

				//execute upto only 2 touches
				if (i > 1)
					continue;

				// Indexes are positions in Input.touches, not finger ids.
				Touch t = Input.touches[i];

				if (t.phase == TouchPhase.Began) {
					//check if we have touched gun
					bool hit = CheckForRaycast(t.position);

					if (hit == true) {
						//gun is touched
						isGunSelected = true;
						gunTouchIndex = i;
						gunStartingPos = t.position;
					}
					else if (movingTouchIndex == -1) {
						movingTouchIndex = i;
						moveStartingPos = t.position;
					}
				}
				else if (t.phase == TouchPhase.Moved) {
					Vector2 pos = t.position;
					Vector2 diff = Vector2.zero;

					if (i == movingTouchIndex) {
						// Measured from where the touch began, so holding still keeps the same
						// movement (Stationary resends it).
						diff = pos - moveStartingPos;
						fpsInput.Swipe(diff);
					}
					else if (i == gunTouchIndex) {
						diff = pos - gunStartingPos;
						fpsInput.Swipe(diff, true);
						// The start is reset after every move, so the gun receives per-frame
						// deltas. For example, (100,200) to (110,205) sends (10,5).
						gunStartingPos = t.position;
					}
				}
				else if (t.phase == TouchPhase.Stationary)
				{
					if (movingTouchIndex == i) {
						//send this position as swiped
						Vector2 pos = t.position;
						Vector2 diff = pos - moveStartingPos;

						//just send through value
						fpsInput.Swipe(diff);
					}
					else if (gunTouchIndex == i) {
						//we don't move the finger, so don't update the gun
						gunStartingPos = t.position;
						fpsInput.ReduceValues();
					}
				}
				else if (t.phase == TouchPhase.Ended ||
				         t.phase == TouchPhase.Canceled)
				{
					if (i == movingTouchIndex) {
						//stop moving
						moveStartingPos = Vector2.zero;
						movingTouchIndex = -1;
						fpsInput.StopSwipe();
					}
					else if (i == gunTouchIndex) {
						//stop shooting
						gunStartingPos = Vector2.zero;
						gunTouchIndex = -1;
						isGunSelected = false;
						fpsInput.StopGunSwipe();
					}
				}

				//once the first touch has ended, the second is the first from the next frame on
				if (i == 1 && (Input.touches[0].phase == TouchPhase.Ended ||
				               Input.touches[0].phase == TouchPhase.Canceled)) {
					if (movingTouchIndex == 1)
						movingTouchIndex = 0;
					if (gunTouchIndex == 1)
						gunTouchIndex = 0;
				}
			}
		}
		else {
			//not a mobile device
			//get touch input
			if (Input.GetMouseButtonDown(0)) {
				//we started dragging
				isDragging = true;
				moveStartingPos = Input.mousePosition;

				isGunSelected = CheckForRaycast(moveStartingPos);
			}

			if (Input.GetMouseButtonUp(0)) {
				isDragging = false;
				moveStartingPos = Vector2.zero;
				if (isGunSelected == true)
					fpsInput.StopGunSwipe();
				isGunSelected = false;
				fpsInput.StopSwipe();
			}

			if (isDragging == true) {
				//gather the direction of dragging
				Vector2 currentPos = Input.mousePosition;

				// Mouse mode mirrors touch. A gun drag sends deltas only when the pointer moved,
				// and otherwise reduces spread.
				if (currentPos != lastPos && isGunSelected == true) {
					//fire the weapon
					Vector2 diff = currentPos - moveStartingPos;
					fpsInput.Swipe(diff, isGunSelected);

					//reset position as for gun we can't just hold on the sreen
					//we need to spam many touches/clicks
					moveStartingPos = Input.mousePosition;
				}
				else if (isGunSelected == false) {
					//normal movement of the player
					//this will not happen if the gun is selected
					//as we can't move and fire at the same time
					Vector2 diff = currentPos - moveStartingPos;
					fpsInput.Swipe(diff, isGunSelected);
				}
				else if (isGunSelected == true) {
					//gun is selected and we haven't moved our finger
					//reduce spread
					moveStartingPos = Input.mousePosition;
					fpsInput.ReduceValues();
				}

				lastPos = currentPos;
			}
		}
	}

	bool CheckForRaycast(Vector3 pos) {
		//check if we have hit the gun
		Ray ray = Camera.main.ScreenPointToRay(pos);
		RaycastHit hit;

		bool isGun = false;

		if (Physics.Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity, gunLayer)) {
			// A hit needs both the gun layer mask and a Gun or Player tag.
			if (hit.transform.tag.Equals("Gun") ||
			    hit.transform.tag.Equals("Player")) {
				isGun = true;
			}
		}

		return isGun;
	}
}
