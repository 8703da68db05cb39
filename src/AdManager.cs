/*
 * Shows Heyzap interstitial ads on iOS and Android only, and never when Controller.isProVersion is
 * set. Init starts the SDK, registers one shared display listener and requests the first ad. Each
 * ShowInterstial call requests the next ad right away, so one is usually cached. The listener
 * watches for the "available" state and, while Controller.canPlayStartingAd is true, shows that ad
 * at once.
 */
using UnityEngine;

public static class AdManager {
	public delegate void AdManagerDelegate();
	public static event AdManagerDelegate RewardedVideoSeenComplete;
	private static HZInterstitialAd.AdDisplayListener spareDisplayListener;

	static string heyzapPublisherId = "YOUR_HEYZAP_PUBLISHER_ID";


	/// <summary>
	/// Only the "failed", "available" and "fetched_failed" states have any effect here; the rest
	/// are matched and pass through.
	/// </summary>
	static HZInterstitialAd.AdDisplayListener interstialListener = new HZInterstitialAd.AdDisplayListener (delegate(string adState, string adTag) {
		if (adState.Equals ("show")) {

		}
		if (adState.Equals ("hide")) {

		}
		if (adState.Equals ("click")) {

		}
		if (adState.Equals ("failed")) {
			Debug.Log("ad failed state= " +adState);
		}
		if (adState.Equals ("available")) {
			Debug.Log("ad fetched= "+ adState);
			if(Controller.canPlayStartingAd)
			{
				ShowInterstial ();
				// The flag is cleared after the show so that the fetch started inside
				// ShowInterstial does not trigger another automatic show when its ad becomes
				// available.
				Controller.canPlayStartingAd = false;
			}
		}
		if (adState.Equals ("fetched_failed")) {
			Debug.Log("ad fetch failed state= " + adState);
		}
		if (adState.Equals ("audio_starting")) {

		}
		if (adState.Equals ("audio_finished")) {

		}
		return;
	});

	public static void Init()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer ||
		    Application.platform == RuntimePlatform.Android) {

			HeyzapAds.start(heyzapPublisherId, HeyzapAds.FLAG_NO_OPTIONS);

			// The listener is registered before the first fetch, so the "available" event for that
			// fetch is received.
			HZInterstitialAd.setDisplayListener(interstialListener);
			CacheInterstial();
		}
	}

	static void CacheInterstial () { 
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			if(!Controller.isProVersion){
				HZInterstitialAd.fetch ("default");
			}
		}
	}

	public static void ShowInterstial()
	{
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			if(!Controller.isProVersion){
				Debug.Log("Ad Show Interstial");
				HZInterstitialAd.show ("default");
				CacheInterstial();
			}
		}
	}
}
