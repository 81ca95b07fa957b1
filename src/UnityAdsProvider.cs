/*
 * Wraps Unity Ads for an interstitial, on the "video" placement, and a rewarded video, on
 * "rewardedVideo". Initialize passes the game id, and readiness is the plugin's IsReady. Only the
 * rewarded video asks for its result, which OnVideoRewardResult turns into
 * PribevoEngineAds.VideoRewardStatus.
 */
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Unity Ads fetches by itself. Its interstitial needs no close callback: PribevoEngineAds never
/// shows it as an exit ad.
/// </summary>
public class UnityAdsProvider : MonoBehaviour {
	string interstitialID = null;
	private PribevoEngineAnalytics pribevoEngineAnalytics;
	private AnalyticsAdPosition lastPosition;

	public void Initialize (string _interstitialID, PribevoEngineAnalytics _pribevoEngineAnalytics) {
		PribevoEngine.PostDebug ("UNITYADS - Initializing");
		interstitialID = _interstitialID;
		pribevoEngineAnalytics = _pribevoEngineAnalytics;

		Advertisement.Initialize (interstitialID);
	}

	public bool CheckReady () {
		return Advertisement.IsReady ();
	}

	public void ShowInterstitial (AnalyticsAdPosition _position) {
		PribevoEngine.PostDebug ("UNITYADS - Showing Interstitial");
		Advertisement.Show ("video");
		lastPosition = _position;
		PribevoEngineAnalytics.SendAdAnalytic (AnalyticsCategory.InterstitialImpression, lastPosition, AnalyticsAdProvider.UnityAds);
	}

	public void ShowVideoReward () {
		PribevoEngine.PostDebug ("UNITYADS - Showing Video Reward");
		// The callback runs when the viewer closes the video; the play analytic below is sent at
		// once, before that.
		Advertisement.Show ("rewardedVideo", new ShowOptions { resultCallback = OnVideoRewardResult });
		PribevoEngineAnalytics.SendAdAnalytic (AnalyticsCategory.VideoRewardPlay, AnalyticsAdPosition.VideoReward, AnalyticsAdProvider.UnityAds);
	}

	/// <summary>
	/// Only logs readiness: with automatic fetching there is nothing to request.
	/// </summary>
	public void CheckRoutine () {
		PribevoEngine.PostDebug ("UNITYADS (automatic fetch) - Routine check: " + CheckReady ());
	}

	/// <summary>
	/// Maps each ShowResult to the matching VideoRewardResult; only Finished also sends the
	/// completion analytic. For example, a close with Skipped leaves Skipped in the status and
	/// sends nothing.
	/// </summary>
	private void OnVideoRewardResult (ShowResult _result) {
		switch (_result) {
			case ShowResult.Finished:
				PribevoEngine.PostDebug ("UNITYADS - Video Finished");
				PribevoEngineAds.VideoRewardStatus = VideoRewardResult.Finished;
				PribevoEngineAnalytics.SendAdAnalytic (AnalyticsCategory.VideoRewardComplete, AnalyticsAdPosition.VideoReward, AnalyticsAdProvider.UnityAds);
				break;
			case ShowResult.Skipped:
				PribevoEngine.PostDebug ("UNITYADS - Video Skipped");
				PribevoEngineAds.VideoRewardStatus = VideoRewardResult.Skipped;
				break;
			case ShowResult.Failed:
				PribevoEngine.PostDebug ("UNITYADS - Video Failed");
				PribevoEngineAds.VideoRewardStatus = VideoRewardResult.Failed;
				break;
		}
	}
}
