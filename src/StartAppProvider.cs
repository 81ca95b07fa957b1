/*
 * Wraps StartApp's static interstitial: Initialize starts the plugin and loads the first ad,
 * CheckRoutine loads again while none is ready, and ShowInterstitial shows it and logs an
 * impression. The class is its own display listener, so the plugin's adHidden lands here and
 * either ends the app during an exit ad or loads the next one.
 */
using UnityEngine;

/// <summary>
/// StartApp takes no id here: its account lives in the plugin's own settings.
/// </summary>
public class StartAppProvider : MonoBehaviour, StartAppWrapper.AdDisplayListener {
	private PribevoEngineAnalytics pribevoEngineAnalytics;
	private AnalyticsAdPosition lastPosition;

	public void Initialize (PribevoEngineAnalytics _pribevoEngineAnalytics) {
		PribevoEngine.PostDebug ("STARTAPP - Initializing");
		pribevoEngineAnalytics = _pribevoEngineAnalytics;

		StartAppWrapper.init ();
		RequestInterstitial ();
	}

	public bool CheckReady () {
		return StartAppWrapper.isAdReady ();
	}

	public void ShowInterstitial (AnalyticsAdPosition _position) {
		PribevoEngine.PostDebug ("STARTAPP - Showing Interstitial");
		// Passing this is how adHidden reaches this instance on close.
		StartAppWrapper.showAd (this);
		lastPosition = _position;
		PribevoEngineAnalytics.SendAdAnalytic (AnalyticsCategory.InterstitialImpression, lastPosition, AnalyticsAdProvider.StartApp);
	}

	public void CheckRoutine () {
		bool _ready = CheckReady ();
		PribevoEngine.PostDebug ("STARTAPP - Routine check: " + _ready);
		if (!_ready) {
			RequestInterstitial ();
		}
	}

	private void RequestInterstitial () {
		PribevoEngine.PostDebug ("STARTAPP - Requesting Interstitial");
		StartAppWrapper.loadAd ();
	}

	public void adHidden () {
		PribevoEngine.PostDebug ("STARTAPP - Interstitial Closed");
		if (PribevoEngineAds.IsQuitting) {
			Application.Quit ();
		} else {
			RequestInterstitial ();
		}
	}
}
