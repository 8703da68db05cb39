/*
 * Passes on-screen button presses to the player's FPSInputController and to the shared
 * GameController. Gameplay actions go through only when three things hold: the input controller
 * was found, Time.timeScale is exactly 1, and the flag collection panel is inactive. Pause, resume
 * and respawn go straight to GameController with no checks. The backpack skips only the panel
 * check.
 */
using UnityEngine;

public class ButtonHandler : MonoBehaviour {

	private FPSInputController inputController;

	// Use this for initialization
	void Start () {
		SetInputController();
	}

	public void SetInputController()
	{
		// If no object is tagged "Player", FindGameObjectWithTag returns null and the GetComponent
		// call throws. Because the method is public, it can be run again to bind to a new player
		// object.
		inputController = GameObject.FindGameObjectWithTag("Player").GetComponent<FPSInputController>();
	}

	public void BulletPressed()
	{
		// Unity's bool conversion is also false for a destroyed component, so a stale reference is
		// skipped rather than called.
		if(inputController && Time.timeScale == 1 && !GameController.SharedController().flagCollection.gameObject.activeSelf)
		{
			inputController.BulletPressed();
		}
	}

	public void BulletReleased()
	{
		if(inputController && Time.timeScale == 1 && !GameController.SharedController().flagCollection.gameObject.activeSelf)
		{
			inputController.BulletReleased();
		}
	}

	public void ReloadPressed()
	{
		// Both reload handlers call the input controller's zoom methods.
		if(inputController && Time.timeScale == 1 && !GameController.SharedController().flagCollection.gameObject.activeSelf)
		{
			inputController.ZoomPressed();
		}
	}

	public void ReloadReleased()
	{
		if(inputController && Time.timeScale == 1 && !GameController.SharedController().flagCollection.gameObject.activeSelf)
		{
			inputController.ZoomReleased();
		}
	}

	public void HandPressed()
	{
		if(inputController && Time.timeScale == 1 && !GameController.SharedController().flagCollection.gameObject.activeSelf)
		{
			inputController.HandPressed();
		}
	}

	public void JumpPressed()
	{
		if(inputController && Time.timeScale == 1 && !GameController.SharedController().flagCollection.gameObject.activeSelf)
		{
			inputController.JumpPressed();
		}
	}

	public void RunPressed()
	{
		if(inputController && Time.timeScale == 1 && !GameController.SharedController().flagCollection.gameObject.activeSelf)
		{
			inputController.RunPressed();
		}
	}

	public void PausePressed()
	{
		GameController.SharedController().PausePressed();
	}

	public void ResumePressed()
	{
		GameController.SharedController().ResumePressed();
	}

	public void RespawnPressed()
	{
		GameController.SharedController().RespawnPressed();
	}

	public void GunChangePressed()
	{
		if(inputController && Time.timeScale == 1 && !GameController.SharedController().flagCollection.gameObject.activeSelf)
		{
			inputController.ChangeGun();
		}
	}

	public void BackPackPressed()
	{
		// The flag panel is not checked here, unlike the gameplay buttons.
		if(inputController && Time.timeScale == 1)
		{
			GameController.SharedController().BackPackPressed();
		}
	}
}
