/*
 * Wraps the AdColony SDK to configure one video zone, report whether a video is ready, and play it
 * as an interstitial or a rewarded video. Initialize must run first with both IDs non-null, or the
 * SDK is never configured and the finish callback never registered. Each show call stores its
 * position in lastPosition, which OnVideoFinished reads to choose the completion analytic and to
 * set the shared reward status.
 */
using UnityEngine;

public class AdColonyProvider : MonoBehaviour {
	string interstitialID = null;
	string zoneID = null;
	private PribevoEngineAnalytics pribevoEngineAnalytics;
	/// <summary>
	/// Overwritten by every show call, so a finish callback reports the position of the most recent
	/// show.
	/// </summary>
	private AnalyticsAdPosition lastPosition;

  void Start () {
	}
	
	public void Initialize (string _interstitialID, string _zoneID, PribevoEngineAnalytics _pribevoEngineAnalytics) {
		PribevoEngine.PostDebug ("ADCOLONY - Initializing");
		interstitialID = _interstitialID;
		zoneID = _zoneID;
		pribevoEngineAnalytics = _pribevoEngineAnalytics;

		if (interstitialID != null && zoneID != null) {
					AdColony.OnVideoFinished = OnVideoFinished;			
					AdColony.Configure("version:1.0,store:google", interstitialID, new string[] { zoneID });
		}
	}
	
	public bool CheckReady () {
		return AdColony.IsVideoAvailable(zoneID);
	}
	
	public void ShowInterstitial (AnalyticsAdPosition _position) {
		PribevoEngine.PostDebug ("ADCOLONY - Showing Interstitial");
		AdColony.ShowVideoAd(zoneID);
		lastPosition = _position;
		PribevoEngineAnalytics.SendAdAnalytic (AnalyticsCategory.InterstitialImpression, lastPosition, AnalyticsAdProvider.AdColony);
	}
	
	public void ShowVideoReward () {
		PribevoEngine.PostDebug ("ADCOLONY - Showing Video Reward");
		AdColony.ShowVideoAd(zoneID);
		lastPosition = AnalyticsAdPosition.VideoReward;
		PribevoEngineAnalytics.SendAdAnalytic (AnalyticsCategory.VideoRewardPlay, lastPosition, AnalyticsAdProvider.AdColony);
	}

	public void CheckRoutine () {
		PribevoEngine.PostDebug ("ADCOLONY - Routine check: " + CheckReady ());
	}

	private void OnVideoFinished (bool ad_was_shown) {
		if (ad_was_shown) {
						PribevoEngine.PostDebug ("ADCOLONY - Video Finished");
						PribevoEngineAds.VideoRewardStatus = VideoRewardResult.Finished;
			// Only ShowVideoReward sets VideoReward, so any other position is reported as an
			// interstitial completion.
			if (lastPosition == AnalyticsAdPosition.VideoReward) {
				PribevoEngineAnalytics.SendAdAnalytic (AnalyticsCategory.VideoRewardComplete, lastPosition, AnalyticsAdProvider.AdColony);			
			} else {
				PribevoEngineAnalytics.SendAdAnalytic (AnalyticsCategory.InterstitialComplete, lastPosition, AnalyticsAdProvider.AdColony);
			}
				} else {	
						PribevoEngine.PostDebug ("ADCOLONY - Video Skipped");
						PribevoEngineAds.VideoRewardStatus = VideoRewardResult.Skipped;
		}
	}
}
