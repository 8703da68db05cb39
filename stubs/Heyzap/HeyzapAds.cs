// Plain stand-in for the Heyzap ad SDK (not Heyzap's code): no real ad and no network. A fetch after
// start makes an ad available; the display listener hears of it on a later frame, as the SDK's
// callbacks arrive.
using System.Collections.Generic;
using UnityEngine;

public static class HeyzapAds {
	public const int FLAG_NO_OPTIONS = 0;
	internal static bool started;

	// A start begins a new session: no ad cached, no callback waiting.
	public static void start(string publisherId, int flags) {
		started = true;
		HZInterstitialAd.Clear();
	}
}

public static class HZInterstitialAd {
	public delegate void AdDisplayListener(string adState, string adTag);

	static AdDisplayListener listener;
	static readonly HashSet<string> available = new HashSet<string>();
	static readonly List<KeyValuePair<int, string[]>> pending = new List<KeyValuePair<int, string[]>>();
	static GameObject courier;

	public static void setDisplayListener(AdDisplayListener displayListener) {
		listener = displayListener;
	}

	public static void fetch(string tag) {
		if (!HeyzapAds.started) {
			Report("fetched_failed", tag);
		}
		else if (available.Add(tag)) {
			Report("available", tag);
		}
	}

	public static void show(string tag) {
		if (available.Remove(tag)) {
			Debug.Log("Heyzap stand-in: interstitial ad '" + tag + "' shown");
			Report("show", tag);
			Report("hide", tag);
		}
		else {
			Report("failed", tag);
		}
	}

	internal static void Clear() {
		available.Clear();
		pending.Clear();
	}

	static void Report(string state, string tag) {
		if (!courier) {
			courier = new GameObject("HeyzapCallbacks");
			courier.AddComponent<Courier>();
			Object.DontDestroyOnLoad(courier);
		}
		pending.Add(new KeyValuePair<int, string[]>(Engine.frame, new[] { state, tag }));
	}

	/// <summary>
	/// Hands each callback, in order, to the listener on the first frame after it was made.
	/// </summary>
	class Courier : MonoBehaviour {
		void Update() {
			while (pending.Count > 0 && pending[0].Key < Engine.frame) {
				string[] call = pending[0].Value;
				pending.RemoveAt(0);
				if (listener != null) listener(call[0], call[1]);
			}
		}
	}
}
