/*
 * Drives AppLovin's interstitial and rewarded video through the SDK's static calls and one event
 * listener. Each Initialize method starts the SDK and requests its first ad, and each CheckRoutine
 * method requests again while its ad is not ready. Close and reward results come back as event
 * strings to OnAppLovinEventReceived. It ends the app after an exit interstitial, records the
 * video's outcome in PribevoEngineAds.VideoRewardStatus and loads the next ad.
 */
using UnityEngine;

/// <summary>
/// AppLovin takes no id: its SDK key lives in the app's settings. One instance serves interstitials
/// and video rewards.
/// </summary>
public class AppLovinProvider : MonoBehaviour {

	public void InitializeInterstitial () {
		PribevoEngine.PostDebug ("APPLOVIN - Initializing Interstitial");
		StartSdk ();
		RequestInterstitial ();
	}

	public void InitializeVideoReward () {
		PribevoEngine.PostDebug ("APPLOVIN - Initializing Video Reward");
		StartSdk ();
		RequestVideoReward ();
	}

	public bool CheckInterstitialReady () {
		return AppLovin.HasPreloadedInterstitial ();
	}

	public bool CheckVideoRewardReady () {
		return AppLovin.IsIncentInterstitialReady ();
	}

	public void ShowInterstitial (AnalyticsAdPosition _position) {
		PribevoEngine.PostDebug ("APPLOVIN - Showing Interstitial");
		AppLovin.ShowInterstitial ();
		PribevoEngineAnalytics.SendAdAnalytic (AnalyticsCategory.InterstitialImpression, _position, AnalyticsAdProvider.AppLovin);
	}

	public void ShowVideoReward () {
		PribevoEngine.PostDebug ("APPLOVIN - Showing Video Reward");
		AppLovin.ShowRewardedInterstitial ();
		// The play analytic is sent as the video starts, with the fixed VideoReward position.
		PribevoEngineAnalytics.SendAdAnalytic (AnalyticsCategory.VideoRewardPlay, AnalyticsAdPosition.VideoReward, AnalyticsAdProvider.AppLovin);
	}

	public void CheckRoutineInterstitial () {
		bool _ready = CheckInterstitialReady ();
		PribevoEngine.PostDebug ("APPLOVIN - Interstitial routine check: " + _ready);
		if (!_ready) {
			RequestInterstitial ();
		}
	}

	public void CheckRoutineVideoReward () {
		bool _ready = CheckVideoRewardReady ();
		PribevoEngine.PostDebug ("APPLOVIN - Video Reward routine check: " + _ready);
		if (!_ready) {
			RequestVideoReward ();
		}
	}

	/// <summary>
	/// Both Initialize methods call this, so with both in use the listener is set twice, to the
	/// same handler.
	/// </summary>
	private void StartSdk () {
		AppLovin.InitializeSdk ();
		AppLovin.SetAdEventListener (OnAppLovinEventReceived);
	}

	private void RequestInterstitial () {
		PribevoEngine.PostDebug ("APPLOVIN - Requesting Interstitial");
		AppLovin.PreloadInterstitial ();
	}

	private void RequestVideoReward () {
		PribevoEngine.PostDebug ("APPLOVIN - Requesting Video Reward");
		AppLovin.LoadRewardedInterstitial ();
	}

	private void OnAppLovinEventReceived (string _event) {
		// Strings other than these four are ignored.
		switch (_event) {
			case "HIDDENINTER":
				PribevoEngine.PostDebug ("APPLOVIN - Interstitial Closed");
				if (PribevoEngineAds.IsQuitting) {
					Application.Quit ();
				} else {
					RequestInterstitial ();
				}
				break;
			case "REWARDAPPROVEDINFO":
				PribevoEngine.PostDebug ("APPLOVIN - Video Finished");
				// Only this case marks the video Finished and sends the completion analytic; the
				// status is a shared static for the caller to read.
				PribevoEngineAds.VideoRewardStatus = VideoRewardResult.Finished;
				PribevoEngineAnalytics.SendAdAnalytic (AnalyticsCategory.VideoRewardComplete, AnalyticsAdPosition.VideoReward, AnalyticsAdProvider.AppLovin);
				break;
			case "USERCLOSEDEARLY":
				PribevoEngine.PostDebug ("APPLOVIN - Video Skipped");
				PribevoEngineAds.VideoRewardStatus = VideoRewardResult.Skipped;
				break;
			// When a rewarded video closes, this event comes after the result event, and it loads
			// the next video.
			case "HIDDENREWARDED":
				RequestVideoReward ();
				break;
		}
	}
}
