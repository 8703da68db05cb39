/*
 * Runs the scene's HUD and session flow: Start loads saved state through Controller, fills the
 * labels and removes flags already collected, joystick events become movement or scaled aim on
 * FPSInputController, and other scripts use SharedController to count kills, blink the zombie
 * alert, pause, open the backpack or restart.
 */
using System;
using UnityEngine;

public class GameController : MonoBehaviour {
	private static GameController sharedInstance;

	public UILabel killsLabel;
	public UILabel highScoreLabel;
	public UILabel zombieAlertLabel;

	public UILabel heartsLabel;
	public UILabel waterLabel;
	public UILabel foodLabel;
	public UILabel ammoLabel;
	
	public GameObject pauseGroup;
	
	public GameObject[] menuUIObjects;
	
	public GameObject japanFlag;
	public GameObject swedenFlag;
	public GameObject norwayFlag;
	public GameObject usaFlag;
	public GameObject britanFlag;
	
	public FlagCollection flagCollection;

	public GameObject[] joysticks;

	[HideInInspector]
	public bool isRestarted;

	private int totalKills;
	private bool isZombieAlertActive;
	private bool hasCheckedForAd;
	private bool isbackPackPressed;
	private bool isGameOver;
	private Vector2 lastAimVal;
	private FPSInputController fpsInput;

	/// <summary>
	/// Only the first instance becomes the shared one; later instances do not replace it.
	/// </summary>
	void Awake() {
		if (sharedInstance == null) {
			sharedInstance = this;
		}
	}

	// Use this for initialization
	void Start () {
		Controller.Init();
		Controller.IncreaseGamePlayCount();

		totalKills = 0;

		killsLabel.text = totalKills.ToString();
		highScoreLabel.text = Controller.GetHighScore().ToString();
		zombieAlertLabel.gameObject.SetActive(false);

		pauseGroup.SetActive(false);

		isZombieAlertActive = false;
		hasCheckedForAd = false;
		isbackPackPressed = true;
		isGameOver = false;

		lastAimVal = new Vector2(-1,-1);

		fpsInput = GameObject.FindObjectOfType<FPSInputController>().GetComponent<FPSInputController>();

		// Each flag already collected has its scene object removed so it cannot be picked up
		// again; flagCollection.Init runs after all five checks.
		bool isCollected = Controller.IsFlagCollected(Constants.CollectableType.kCollectableJapan);

		if (isCollected) {
			//remove flag
			Destroy(japanFlag);
		}

		isCollected = Controller.IsFlagCollected(Constants.CollectableType.kCollectableBritan);
		if (isCollected) {
			Destroy(britanFlag);
		}

		isCollected = Controller.IsFlagCollected(Constants.CollectableType.kCollectableNorway);
		if (isCollected) {
			Destroy(norwayFlag);
		}

		isCollected = Controller.IsFlagCollected(Constants.CollectableType.kCollectableUSA);
		if (isCollected) {
			Destroy(usaFlag);
		}

		isCollected = Controller.IsFlagCollected(Constants.CollectableType.kCollectableSweden);
		if (isCollected) {
			Destroy(swedenFlag);
		}

		flagCollection.Init();
	}

	void OnDestroy() {
		Destroy(sharedInstance);
	}

	void On_JoystickMoveStart(MovingJoystick move) {
		TakeAction(move.joystickName, move.joystickValue);
	}

	void On_JoystickMove(MovingJoystick move) {
		TakeAction(move.joystickName, move.joystickValue);
	}

	void On_JoystickMoveEnd(MovingJoystick move) {
		TakeAction(move.joystickName, move.joystickValue);
	}

	/// <summary>
	/// Joystick names must match exactly; any other name is ignored.
	/// </summary>
	void TakeAction(string name, Vector2 val) {
		if (name.Equals("MovementJoystick")) {
			fpsInput.Move(val);
		}
		else if (name.Equals("AimJoystick")) {
			// Aim is damped more off mobile: a full deflection of (1,0) becomes (0.2,0) on desktop
			// and (0.7,0) on iPhone or Android.
			if (Application.platform != RuntimePlatform.IPhonePlayer &&
			    Application.platform != RuntimePlatform.Android) {

				val *= 0.2f;
			}
			else {
				val *= 0.7f;
			}
			fpsInput.Aim(val);
			lastAimVal = val;
		}
	}

	public static GameController SharedController() {
		return sharedInstance;
	}

	public void UpdateKills() {
		totalKills++;
		killsLabel.text = totalKills.ToString();
	}

	/// <summary>
	/// The finished run's kills go to Controller.SetHighScore before being zeroed, and the
	/// high-score label is then read back from Controller.
	/// </summary>
	public void ResetKillsCount() {
		Controller.SetHighScore(totalKills);
		totalKills = 0;
		killsLabel.text = totalKills.ToString();
		highScoreLabel.text = Controller.GetHighScore().ToString();
	}

	public void ShowZombieAlert() {
		// The guard keeps a second repeating toggle from being scheduled; the label blinks every
		// half second until HideZombieAlert cancels it and hides the label.
		if (isZombieAlertActive == false) {
			isZombieAlertActive = true;
			InvokeRepeating("ToggleZombieAlert", 0f, 0.5f);
		}
	}

	public void HideZombieAlert() {
		if (isZombieAlertActive == true) {
			isZombieAlertActive = false;
			CancelInvoke("ToggleZombieAlert");
			zombieAlertLabel.gameObject.SetActive(false);
		}
	}

	private void ToggleZombieAlert() {
		zombieAlertLabel.gameObject.SetActive(!zombieAlertLabel.gameObject.activeSelf);
	}

	public void PausePressed() {
		// Pausing needs timeScale to be exactly 1 and the flag collection hidden, so the backpack
		// view cannot be paused over.
		if (Time.timeScale == 1f)
		{
			if (SharedController().flagCollection.gameObject.activeSelf == false)
			{
				Time.timeScale = 0f;
				pauseGroup.SetActive(true);
			}
		}
	}

	public void ResumePressed() {
		if (Time.timeScale == 0f)
		{
			Time.timeScale = 1f;
			pauseGroup.SetActive(false);
		}
	}

	public void RespawnPressed() {
		//unpause if needed
		isRestarted = true;

		// timeScale is global, so it is restored before the reload or a respawn from the pause
		// menu would start the new scene frozen.
		Time.timeScale = 1f;

		//reset kills
		ResetKillsCount();

		//destroy current player
		Destroy(GameObject.FindGameObjectWithTag("Player"));

		//restart scene
		Application.LoadLevel(Application.loadedLevelName);
	}

	public void CheckForGameOverAd() {
		//check if we need to show an ad

		if (hasCheckedForAd == false) {
			// The flag limits the interstitial request to once per controller instance.
			hasCheckedForAd = true;
			AdManager.ShowInterstial();
		}
	}

	public void HideGameUI() {
		if (isGameOver == false) {
			isGameOver = true;

			//hide all UI

			foreach (var uiObj in menuUIObjects) {
				uiObj.SetActive(false);
			}
		}
	}

	/// <summary>
	/// isbackPackPressed starts true, so the first press hides the joysticks and calls
	/// ShowCollection(true); the flag then flips and the next press does the reverse.
	/// </summary>
	public void BackPackPressed() {
		//toggle on/off rest of the ui

		foreach (var obj in joysticks) {
			obj.SetActive(!isbackPackPressed);
		}

		flagCollection.ShowCollection(isbackPackPressed);

		isbackPackPressed = !isbackPackPressed;
	}
}
