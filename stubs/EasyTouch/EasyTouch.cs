// Small replacement for the EasyTouch plug-in (not its code): turns the first of Input.touches into
// touch, swipe and drag events. MovingJoystick is what an on-screen joystick sends to its receiver.
using UnityEngine;

public class Gesture {
	public Vector2 position;
}

public class MovingJoystick {
	public string joystickName;
	public Vector2 joystickValue;
}

public class EasyTouch : MonoBehaviour {
	public delegate void GestureHandler(Gesture gesture);

	public static event GestureHandler On_TouchStart, On_TouchDown, On_TouchUp;
	public static event GestureHandler On_DragStart, On_Drag, On_DragEnd;
	public static event GestureHandler On_SwipeStart, On_Swipe, On_SwipeEnd;

	bool moved;
	bool onCollider;

	/// <summary>
	/// A touch that began on a collider drags when it moves; any other swipes.
	/// </summary>
	void Update() {
		if (Input.touches.Length == 0) return;

		Touch t = Input.touches[0];
		Gesture g = new Gesture { position = t.position };
		if (t.phase == TouchPhase.Began) {
			RaycastHit hit;
			Camera cam = Camera.main;
			Ray ray = cam ? cam.ScreenPointToRay(t.position) : new Ray();
			onCollider = cam && Physics.Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity, ~0);
			moved = false;
			Raise(On_TouchStart, g);
		}
		else if (t.phase == TouchPhase.Moved || t.phase == TouchPhase.Stationary) {
			Raise(On_TouchDown, g);
			if (t.phase == TouchPhase.Moved) {
				if (!moved) Raise(onCollider ? On_DragStart : On_SwipeStart, g);
				moved = true;
				Raise(onCollider ? On_Drag : On_Swipe, g);
			}
		}
		else {
			if (moved) Raise(onCollider ? On_DragEnd : On_SwipeEnd, g);
			moved = false;
			Raise(On_TouchUp, g);
		}
	}

	static void Raise(GestureHandler handler, Gesture g) {
		if (handler != null) handler(g);
	}
}
