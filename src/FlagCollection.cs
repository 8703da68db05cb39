/*
 * Drives the flag collection panel. Five labels show "1" or "0" depending on whether
 * Controller.IsFlagCollected finds each flag's key. Init fills the labels and hides the panel.
 * Collectable calls UpdateValues after each pickup. ButtonHandler reads this object's active state
 * to block gameplay input while the panel is open.
 */
using UnityEngine;

public class FlagCollection : MonoBehaviour {

	public UILabel norwayLabel;
	public UILabel swedenLabel;
	public UILabel usaLabel;
	public UILabel britanLabel;
	public UILabel japanLabel;

	// Use this for initialization
	void Start () {
	
	}

	public void Init()
	{
		UpdateValues();
		ShowCollection(false);
	}

	public void UpdateValues()
	{
		bool japan = Controller.IsFlagCollected(Constants.CollectableType.kCollectableJapan);
		bool brit = Controller.IsFlagCollected(Constants.CollectableType.kCollectableBritan);
		bool norway = Controller.IsFlagCollected(Constants.CollectableType.kCollectableNorway);
		bool sweden = Controller.IsFlagCollected(Constants.CollectableType.kCollectableSweden);
		bool usa = Controller.IsFlagCollected(Constants.CollectableType.kCollectableUSA);

		// Each label gets exactly "1" or "0"; no counts are kept.
		if(japan)
		{
			japanLabel.text = "1";
		}
		else
		{
			japanLabel.text = "0";
		}

		if(brit)
		{
			britanLabel.text = "1";
		}
		else
		{
			britanLabel.text = "0";
		}

		if(norway)
		{
			norwayLabel.text = "1";
		}
		else
		{
			norwayLabel.text = "0";
		}

		if(sweden)
		{
			swedenLabel.text = "1";
		}
		else
		{
			swedenLabel.text = "0";
		}

		if(usa)
		{
			usaLabel.text = "1";
		}
		else
		{
			usaLabel.text = "0";
		}
	}

	public void ShowCollection(bool show)
	{
		// Toggles the whole object. UpdateValues sets the label text directly, so it still works
		// while the panel is hidden.
		gameObject.SetActive(show);
	}
}
