// Stand-ins for the ad, cross-promotion and dialog services, which are not rebuilt here:
// each writes one line saying what it would show.
using System;
using UnityEngine;

public class AdsInappManager : MonoBehaviour {
	public void showInterstitialAd () {
		Console.WriteLine ("Ad: interstitial");
	}
	public void showVideoAd () {
		Console.WriteLine ("Ad: video");
	}
}

public class CrossPromotion : MonoBehaviour {
	public void showCPIcon () {
		Console.WriteLine ("Ad: cross-promotion icon");
	}
}

// Its one button, submit, reports true to the callback.
public class DialogManager {
	public static DialogManager Instance = new DialogManager ();

	public void ShowSubmitDialog (string title, string message, Action<bool> callback) {
		Console.WriteLine ("Dialog: " + title + ": " + message);
		callback (true);
	}
}
