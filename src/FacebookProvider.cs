/*
 * Wraps Facebook Audience Network for a bottom banner and one interstitial, each bound to a
 * GameObject given at initialization. Each ShowBanner replaces the AdView with a new one that
 * shows itself from its load callback. Initialize must precede the interstitial calls: it creates
 * the ad, sets its load and close callbacks and requests the first load. Readiness is kept here in
 * interstitialLoaded. A close ends the app when PribevoEngineAds.IsQuitting is set, or else loads
 * the next ad.
 */
using AudienceNetwork;
using UnityEngine;

public class FacebookProvider : MonoBehaviour {
	string bannerID = null;
	string interstitialID = null;
	private GameObject bannerGameObject;
	private AdView adView;
	private InterstitialAd interstitialAd;
	/// <summary>
	/// Set by the load callback and cleared by ShowInterstitial, so CheckReady is false from a show
	/// until the next load.
	/// </summary>
	private bool interstitialLoaded;
	private PribevoEngineAnalytics pribevoEngineAnalytics;
	private AnalyticsAdPosition lastPosition;

	public void InitializeBanner (string _bannerID, GameObject _gameObject) {
		PribevoEngine.PostDebug ("FACEBOOK - Initializing Banner");
		bannerID = _bannerID;
		bannerGameObject = _gameObject;
	}

	/// <summary>
	/// A banner already there is released first; the new one shows once it has loaded.
	/// </summary>
	public void ShowBanner () {
		PribevoEngine.PostDebug ("FACEBOOK - Showing Banner");
		DestroyBanner ();
		adView = new AdView (bannerID, AdSize.BANNER_HEIGHT_50);
		adView.Register (bannerGameObject);
		// Set before LoadAd, as the load can call it before LoadAd returns.
		adView.AdViewDidLoad = delegate {
			adView.Show (AdPosition.BOTTOM);
		};
		adView.LoadAd ();
	}

	public void DestroyBanner () {
		if (adView != null) {
			PribevoEngine.PostDebug ("FACEBOOK - Destroying Banner");
			adView.Dispose ();
			adView = null;
		}
	}

	public void Initialize (string _interstitialID, GameObject _gameObject, PribevoEngineAnalytics _pribevoEngineAnalytics) {
		PribevoEngine.PostDebug ("FACEBOOK - Initializing");
		interstitialID = _interstitialID;
		pribevoEngineAnalytics = _pribevoEngineAnalytics;

		interstitialAd = new InterstitialAd (interstitialID);
		interstitialAd.Register (_gameObject);
		interstitialAd.InterstitialAdDidLoad = delegate {
			interstitialLoaded = true;
		};
		interstitialAd.InterstitialAdDidClose = OnInterstitialClosed;
		RequestInterstitial ();
	}

	public bool CheckReady () {
		return interstitialLoaded;
	}

	public void ShowInterstitial (AnalyticsAdPosition _position) {
		PribevoEngine.PostDebug ("FACEBOOK - Showing Interstitial");
		// Cleared before showing so that routine checks request a new ad while this one is on
		// screen.
		interstitialLoaded = false;
		interstitialAd.Show ();
		lastPosition = _position;
		PribevoEngineAnalytics.SendAdAnalytic (AnalyticsCategory.InterstitialImpression, lastPosition, AnalyticsAdProvider.FbAudienceNetwork);
	}

	public void CheckRoutine () {
		bool _ready = CheckReady ();
		PribevoEngine.PostDebug ("FACEBOOK - Routine check: " + _ready);
		if (!_ready) {
			RequestInterstitial ();
		}
	}

	public void DestroyInterstitial () {
		if (interstitialAd != null) {
			PribevoEngine.PostDebug ("FACEBOOK - Destroying Interstitial");
			interstitialAd.Dispose ();
			interstitialAd = null;
		}
	}

	private void RequestInterstitial () {
		PribevoEngine.PostDebug ("FACEBOOK - Requesting Interstitial");
		interstitialAd.LoadAd ();
	}

	private void OnInterstitialClosed () {
		PribevoEngine.PostDebug ("FACEBOOK - Interstitial Closed");
		if (PribevoEngineAds.IsQuitting) {
			Application.Quit ();
		} else {
			RequestInterstitial ();
		}
	}
}
