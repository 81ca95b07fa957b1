/*
 * Wraps Google Mobile Ads for one banner and one interstitial. InitializeBanner only stores the
 * unit id, and each ShowBanner builds, loads and shows a new BannerView in place of the old one.
 * Initialize must come before any interstitial call: it creates the ad, hooks its close event and
 * requests the first load. CheckRoutine asks for a load again while none is ready. A close either
 * ends the app, when PribevoEngineAds.IsQuitting is set, or requests the next ad.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class AdmobProvider : MonoBehaviour {
	string bannerID = null;
	string interstitialID = null;
	private BannerView bannerView;
	private InterstitialAd interstitialAd;
	private PribevoEngineAnalytics pribevoEngineAnalytics;
	private AnalyticsAdPosition lastPosition;

	public void InitializeBanner (string _bannerID) {
		PribevoEngine.PostDebug ("ADMOB - Initializing Banner");
		bannerID = _bannerID;
	}

	/// <summary>
	/// _positionID is a GoogleMobileAds AdPosition number. A banner already there is released first.
	/// </summary>
	public void ShowBanner (int _positionID) {
		PribevoEngine.PostDebug ("ADMOB - Showing Banner");
		DestroyBanner ();
		// With AdPosition's order, the 1 that the example passes becomes Bottom.
		bannerView = new BannerView (bannerID, AdSize.Banner, (AdPosition)_positionID);
		bannerView.LoadAd (new AdRequest.Builder ().Build ());
		bannerView.Show ();
	}

	public void HideBanner () {
		PribevoEngine.PostDebug ("ADMOB - Hiding Banner");
		// Hiding keeps the BannerView, so the next ShowBanner releases it; with no banner this
		// does nothing.
		if (bannerView != null) {
			bannerView.Hide ();
		}
	}

	public void DestroyBanner () {
		if (bannerView != null) {
			PribevoEngine.PostDebug ("ADMOB - Destroying Banner");
			bannerView.Destroy ();
			bannerView = null;
		}
	}

	public void Initialize (string _interstitialID, PribevoEngineAnalytics _pribevoEngineAnalytics) {
		PribevoEngine.PostDebug ("ADMOB - Initializing");
		interstitialID = _interstitialID;
		pribevoEngineAnalytics = _pribevoEngineAnalytics;

		interstitialAd = new InterstitialAd (interstitialID);
		interstitialAd.OnAdClosed += OnInterstitialClosed;
		RequestInterstitial ();
	}

	public bool CheckReady () {
		// Reads the plugin's loaded flag, which is false from a Show until a new load completes.
		return interstitialAd.IsLoaded ();
	}

	public void ShowInterstitial (AnalyticsAdPosition _position) {
		PribevoEngine.PostDebug ("ADMOB - Showing Interstitial");
		interstitialAd.Show ();
		lastPosition = _position;
		PribevoEngineAnalytics.SendAdAnalytic (AnalyticsCategory.InterstitialImpression, lastPosition, AnalyticsAdProvider.Admob);
	}

	public void CheckRoutine () {
		bool _ready = CheckReady ();
		PribevoEngine.PostDebug ("ADMOB - Routine check: " + _ready);
		if (!_ready) {
			RequestInterstitial ();
		}
	}

	public void DestroyInterstitial () {
		if (interstitialAd != null) {
			PribevoEngine.PostDebug ("ADMOB - Destroying Interstitial");
			interstitialAd.Destroy ();
			interstitialAd = null;
		}
	}

	private void RequestInterstitial () {
		PribevoEngine.PostDebug ("ADMOB - Requesting Interstitial");
		interstitialAd.LoadAd (new AdRequest.Builder ().Build ());
	}

	private void OnInterstitialClosed (object _sender, System.EventArgs _args) {
		PribevoEngine.PostDebug ("ADMOB - Interstitial Closed");
		if (PribevoEngineAds.IsQuitting) {
			Application.Quit ();
		} else {
			RequestInterstitial ();
		}
	}
}
