/*
 * Wraps Heyzap's static interstitial. Initialize starts the SDK with the publisher id and no
 * options, sets the display listener and fetches the first ad. Readiness comes from the SDK,
 * CheckRoutine fetches again while none is available, and ShowInterstitial logs an impression.
 */
using UnityEngine;

public class HeyzapProvider : MonoBehaviour {
	string interstitialID = null;
	private PribevoEngineAnalytics pribevoEngineAnalytics;
	private AnalyticsAdPosition lastPosition;

	public void Initialize (string _interstitialID, PribevoEngineAnalytics _pribevoEngineAnalytics) {
		PribevoEngine.PostDebug ("HEYZAP - Initializing");
		interstitialID = _interstitialID;
		pribevoEngineAnalytics = _pribevoEngineAnalytics;

		HeyzapAds.Start (interstitialID, HeyzapAds.FLAG_NO_OPTIONS);
		// The listener is held statically by the SDK, so a later call replaces it.
		HZInterstitialAd.SetDisplayListener (OnAdDisplayEvent);
		RequestInterstitial ();
	}

	public bool CheckReady () {
		return HZInterstitialAd.IsAvailable ();
	}

	public void ShowInterstitial (AnalyticsAdPosition _position) {
		PribevoEngine.PostDebug ("HEYZAP - Showing Interstitial");
		HZInterstitialAd.Show ();
		lastPosition = _position;
		PribevoEngineAnalytics.SendAdAnalytic (AnalyticsCategory.InterstitialImpression, lastPosition, AnalyticsAdProvider.Heyzap);
	}

	public void CheckRoutine () {
		bool _ready = CheckReady ();
		PribevoEngine.PostDebug ("HEYZAP - Routine check: " + _ready);
		if (!_ready) {
			RequestInterstitial ();
		}
	}

	private void RequestInterstitial () {
		PribevoEngine.PostDebug ("HEYZAP - Requesting Interstitial");
		HZInterstitialAd.Fetch ();
	}

	/// <summary>
	/// On "hide" it finishes an exit ad started by QuitApp; otherwise it fetches the next interstitial.
	/// </summary>
	private void OnAdDisplayEvent (string _adState, string _adTag) {
		// Any other state is ignored, and the tag is never read.
		if (_adState == "hide") {
			PribevoEngine.PostDebug ("HEYZAP - Interstitial Closed");
			if (PribevoEngineAds.IsQuitting) {
				Application.Quit ();
			} else {
				RequestInterstitial ();
			}
		}
	}
}
