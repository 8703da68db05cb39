/*
 * Prints EasyTouch drag, swipe and touch gestures along with their screen positions. The handlers
 * are attached to EasyTouch's static events while the component is enabled, and detached on both
 * disable and destroy. Since the events are static, a handler left attached would keep running for
 * a destroyed instance.
 */
using UnityEngine;

public class EasyController : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}

	void OnEnable()
	{
		RegisterNots();
	}

	void OnDisable()
	{
		UnregisterNots();
	}

	void OnDestroy()
	{
		// OnDisable has usually detached the handlers already. For field-like C# events, removing
		// a delegate that is not subscribed does nothing, so this second pass is harmless.
		UnregisterNots();
	}

	void RegisterNots()
	{
		//Drag
		EasyTouch.On_DragStart += OnDragStart;
		EasyTouch.On_Drag += OnDrag;
		EasyTouch.On_DragEnd += OnDragEnd;
		//Swipe
		EasyTouch.On_SwipeStart += OnSwipeStart;
		EasyTouch.On_Swipe += OnSwipe;
		EasyTouch.On_SwipeEnd += OnSwipeEnd;
		//Touch
		EasyTouch.On_TouchStart += OnTouchStart;
		// TouchDown fires while a touch is held, so it is logged as a move; TouchUp is logged as
		// the end.
		EasyTouch.On_TouchDown += OnTouch;
		EasyTouch.On_TouchUp += OnTouchEnd;
	}
	
	void UnregisterNots()
	{
		//Drag
		EasyTouch.On_DragStart -= OnDragStart;
		EasyTouch.On_Drag -= OnDrag;
		EasyTouch.On_DragEnd -= OnDragEnd;
		//Swipe
		EasyTouch.On_SwipeStart -= OnSwipeStart;
		EasyTouch.On_Swipe -= OnSwipe;
		EasyTouch.On_SwipeEnd -= OnSwipeEnd;
		//Touch
		EasyTouch.On_TouchStart -= OnTouchStart;
		EasyTouch.On_TouchDown -= OnTouch;
		EasyTouch.On_TouchUp -= OnTouchEnd;
	}
	
	void OnDragStart( Gesture gesture){
		print("drag start "+ gesture.position);
	}
	
	void OnDrag( Gesture gesture){
		print("drag move "+ gesture.position);
	}
	
	void OnDragEnd( Gesture gesture){
		print("drag end "+ gesture.position);
	}
	
	void OnSwipeStart( Gesture gesture){
		print("swipe start "+ gesture.position);
	}
	
	void OnSwipe( Gesture gesture){
		print("swipe move "+ gesture.position);
	}
	
	void OnSwipeEnd( Gesture gesture){
		print("swipe end "+ gesture.position);
	}
	
	void OnTouchStart( Gesture gesture){
		print("touch start "+ gesture.position);
	}
	
	void OnTouch( Gesture gesture){
		print("touch move "+ gesture.position);
	}
	
	void OnTouchEnd( Gesture gesture){
		print("touch end "+ gesture.position);
	}
}
