/*
 * Holds app-wide static flags and saves progress through KTPlayerPrefs under fixed keys: high
 * score, play count and which of five flags were collected. Init starts AdManager at most once per
 * session. Collecting a flag writes a constant string under that flag's key. IsFlagCollected
 * checks only whether the key exists, through PlayerPrefs.HasKey, and never reads the stored
 * value.
 */
using UnityEngine;

public static class Controller {

	public static bool isProVersion = false;
	private static bool isInitialized = false;
	public static bool canPlayStartingAd = true;

	static string highScoreKey = "JSSdlsadlklklklk";
	static string gamePlayKey = "GPKSldjaskjlkl";

	static string japanKey = "kKKlsadaslkkkkjj";
	static string swedenKey = "SWLasldlkll";
	static string norwayKey = "NWLksadlklsdakls";
	static string usaKey = "UkKlaskdlaskdsas";
	static string britanKey = "BLLLKKslkadlklaklk";

	public static void Init()
	{
		if(!isInitialized)
		{
			isInitialized = true;
			AdManager.Init();
		}
	}

	//Score
	public static int GetHighScore()
	{
		return GetValue (highScoreKey);
	}

	public static void SetHighScore(int newScore)
	{
		// Only a strictly higher score is saved. For example, with 120 stored, a score of 120 is
		// ignored and 121 replaces it.
		if(newScore > GetHighScore())
		{
			SetValue(highScoreKey, newScore);
		}
	}

	//Game play count
	public static int GetGamePlayCount()
	{
		return GetValue (gamePlayKey);
	}
	
	public static void IncreaseGamePlayCount()
	{
		// Reads the stored count and writes it back one higher, so a count of 4 becomes 5.
		SetValue(gamePlayKey, GetGamePlayCount () + 1);
		
	}

	//Collectable Stuff
	public static void SetFlagCollected(Constants.CollectableType type)
	{
		string key = string.Empty;
		switch (type) {
		case Constants.CollectableType.kCollectableBritan:
			key = britanKey;
			break;
		case Constants.CollectableType.kCollectableJapan:
			key = japanKey;
			break;
		case Constants.CollectableType.kCollectableNorway:
			key = norwayKey;
			break;
		case Constants.CollectableType.kCollectableSweden:
			key = swedenKey;
			break;
		case Constants.CollectableType.kCollectableUSA:
			key = usaKey;
			break;
		}
		// Only the key matters when reading back; the stored text itself is never compared.
		KTPlayerPrefs.SetString(key, "alsdkaslklkl");
	}

	public static bool IsFlagCollected(Constants.CollectableType type)
	{
		string key = string.Empty;
		switch (type) {
		case Constants.CollectableType.kCollectableBritan:
			key = britanKey;
			break;
		case Constants.CollectableType.kCollectableJapan:
			key = japanKey;
			break;
		case Constants.CollectableType.kCollectableNorway:
			key = norwayKey;
			break;
		case Constants.CollectableType.kCollectableSweden:
			key = swedenKey;
			break;
		case Constants.CollectableType.kCollectableUSA:
			key = usaKey;
			break;			
		}

		// Any stored value under the key, whatever it is, counts as collected.
		if(PlayerPrefs.HasKey(key))
		{
			return true;
		}

		return false;
	}

	private static void SetValue(string key, int val)
	{
		KTPlayerPrefs.SetInt(key, val);
	}
	
	private static int GetValue(string key)
	{
		return KTPlayerPrefs.GetInt(key);
	}
}
