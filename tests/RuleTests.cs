/*
 * Covers the rules and error paths under the features: failed shows, quitting with and without an
 * exit ad, each network's close path, per-network video caps, video endings, switched-off systems,
 * loading saved orders, and MobileCore confirmation events. Results are read from the captured
 * log, the static VideoRewardStatus and IsQuitting, and PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static InterstitialProvider;

/// <summary>
/// The rules, branches and error paths that the features rest on.
/// </summary>
public class RuleTests : AdsTest
{
	[Fact]
	public void FailedShowKeepsTheOrderAndDoesNotQuit()
	{
		Interstitials(Admob, Heyzap);
		Launch();
		ads.ShowInterstitial(AnalyticsAdPosition.Offerwall);
		ads.ShowInterstitial(AnalyticsAdPosition.Offerwall);
		ads.ShowInterstitial(AnalyticsAdPosition.Offerwall);
		Assert.Contains("There was no Interstitial available to show", Log);
		// Two successful shows rotate [Admob, Heyzap] to [Heyzap, Admob] and back again, and the
		// failed third show leaves that order as it is.
		Assert.Equal(new[] { Admob, Heyzap }, ads.interstitialProviderOrder);
		Assert.False(Quit);
	}

	[Fact]
	public void QuitAppQuitsAtOnceWhenNoExitAdCanShow()
	{
		ads.showInterstitialOnExit = true;
		ads.interstitialUnityAdsID = "unityads-id";
		Interstitials(UnityAds, InterstitialProvider.AdColony);
		Launch();
		ads.QuitApp();
		Assert.DoesNotContain("InterstitialImpression", Log);
		// Neither network produces an exit ad in this setup, so QuitApp quits at once and logs no
		// impression.
		Assert.True(Quit);

		foreach (bool exitAdOn in new[] { false, true })
		{
			// IsQuitting is reset so that each pass starts with no quit in progress.
			PribevoEngineAds.IsQuitting = false;
			ads = NewAds();
			ads.showInterstitialOnExit = exitAdOn;
			Launch();
			ads.QuitApp();
			// The first pass has the exit ad off and the second has the interstitial system off;
			// both quit straight away without IsQuitting set, which brings the quit count to
			// three.
			Assert.False(PribevoEngineAds.IsQuitting);
		}
		Assert.Contains("Show Interstitial on exit is disabled", Log);
		Assert.Contains("Trying to show Interstitial before quit but Interstitial system disabled", Log);
		Assert.Equal(3, Count("APPLICATION - Quit"));
	}

	[Theory]
	[InlineData(Heyzap)]
	[InlineData(StartApp)]
	[InlineData(FbAudienceNetwork)]
	[InlineData(InterstitialProvider.AppLovin)]
	public void ClosedInterstitialLoadsTheNextOneOrEndsTheExitAd(InterstitialProvider _network)
	{
		ads.showInterstitialOnExit = true;
		Interstitials(_network);
		Launch();
		ads.ShowInterstitial(AnalyticsAdPosition.Offerwall);
		// Closing the first ad lets the network load again, so the exit ad can come from the same
		// single network.
		CloseShownInterstitial(_network);
		ads.QuitApp();
		Assert.Contains("InterstitialImpression / Exit / " + _network, Log);
		Assert.False(Quit);
		CloseShownInterstitial(_network);
		Assert.True(Quit);
	}

	private void CloseShownInterstitial(InterstitialProvider _network)
	{
		// Only the four networks in the theory have a close call here; any other value does
		// nothing.
		switch (_network)
		{
			case Heyzap:
				HZInterstitialAd.CloseShownAd();
				break;
			case StartApp:
				StartAppWrapper.CloseShownAd();
				break;
			case FbAudienceNetwork:
				AudienceNetwork.InterstitialAd.CloseShownAd();
				break;
			case InterstitialProvider.AppLovin:
				AppLovin.CloseShownAd(true);
				break;
		}
	}

	[Fact]
	public void VideoCapCountsEachNetworkOnItsOwn()
	{
		ads.videosLimitPerSession = 1;
		Videos(VideoRewardProvider.UnityAds, VideoRewardProvider.AdColony);
		Launch();
		ads.ShowVideoReward();
		Advertisement.CloseShownAd(ShowResult.Finished);
		Assert.True(ads.CheckVideoRewardAvailable());
		ads.ShowVideoReward();
		AdColony.OnVideoFinished(true);
		// With a limit of 1, Unity Ads' cap does not block AdColony, and the check turns false
		// only after both networks have played once.
		Assert.False(ads.CheckVideoRewardAvailable());
		ads.ShowVideoReward();
		Assert.Equal(VideoRewardResult.Failed, PribevoEngineAds.VideoRewardStatus);
		Assert.Contains("There was no Video Reward available to show", Log);
	}

	[Fact]
	public void VideoEndingsSetTheStatusAndOnlyAWatchedVideoCompletes()
	{
		Videos(VideoRewardProvider.UnityAds, VideoRewardProvider.AppLovin);
		Launch();
		ads.ShowVideoReward();
		ads.ShowVideoReward();
		Assert.Contains("Trying to SHOW VIDEO REWARD but there is already video ad playing...", Log);
		// A second show while a video is playing is refused, so only one play is logged.
		Assert.Equal(1, Count("VideoRewardPlay"));
		Advertisement.CloseShownAd(ShowResult.Skipped);
		Assert.Equal(VideoRewardResult.Skipped, PribevoEngineAds.VideoRewardStatus);

		ads.ShowVideoReward();
		AppLovin.CloseShownAd(false);
		// AppLovin's close with false counts as skipped.
		Assert.Equal(VideoRewardResult.Skipped, PribevoEngineAds.VideoRewardStatus);

		ads.ShowVideoReward();
		Advertisement.CloseShownAd(ShowResult.Failed);
		Assert.Equal(VideoRewardResult.Failed, PribevoEngineAds.VideoRewardStatus);
		// No ending other than Finished logs a completion.
		Assert.DoesNotContain("VideoRewardComplete", Log);
	}

	[Fact]
	public void SwitchedOffSystemsOnlyLog()
	{
		Launch();
		ads.ShowBanner(0);
		ads.HideBanner();
		ads.CancelBanner();
		ads.ShowInterstitial(AnalyticsAdPosition.Offerwall);
		Assert.False(ads.CheckVideoRewardAvailable());
		ads.ShowVideoReward();
		Assert.Contains("Trying to SHOW BANNER even if Banner system disabled", Log);
		Assert.Contains("Trying to HIDE BANNER even if Banner system disabled", Log);
		Assert.Contains("Trying to CANCEL BANNER even if Banner system disabled", Log);
		Assert.Contains("Trying to SHOW INTERSTITIAL even if Interstitial System disabled", Log);
		Assert.Contains("Trying to SHOW VIDEO REWARD even if Video Reward System disabled", Log);
		// With every system off, each call only logs a message, and the video status is set to
		// Failed.
		Assert.Equal(VideoRewardResult.Failed, PribevoEngineAds.VideoRewardStatus);
	}

	[Fact]
	public void LoadPrefsKeepsInspectorEntriesForMissingOrUnknownNumbersAndDiscardsOlderVersions()
	{
		PlayerPrefs.SetInt("PribevoEngine_ProviderVersion", 1);
		PlayerPrefs.SetInt("PribevoEngine_ProviderOrder_0", (int)Heyzap);
		PlayerPrefs.SetInt("PribevoEngine_ProviderOrder_1", 8);
		PlayerPrefs.SetInt("PribevoEngine_ProviderVideoOrder_0", 3);
		ads.versionNumber = 1;
		Interstitials(Admob, StartApp, FbAudienceNetwork);
		Videos(VideoRewardProvider.AppLovin);
		Launch();
		// Slot 0 holds Heyzap and replaces Admob, even though Heyzap is not in the inspector list.
		// Slot 1 holds 8 and slot 2 is missing, so StartApp and FbAudienceNetwork stay. Video slot
		// 0 holds 3 and leaves AppLovin in place.
		Assert.Equal(new[] { Heyzap, StartApp, FbAudienceNetwork }, ads.interstitialProviderOrder);
		Assert.Equal(new[] { VideoRewardProvider.AppLovin }, ads.videoRewardProviderOrder);

		ads = NewAds();
		ads.versionNumber = 2;
		Interstitials(Admob, StartApp);
		Launch();
		Assert.Equal(new[] { Admob, StartApp }, ads.interstitialProviderOrder);
		Assert.Equal(2, PlayerPrefs.GetInt("PribevoEngine_ProviderVersion", 0));
		// The stored version is 1 but the inspector says 2, so the saved order is ignored, and the
		// version and inspector order are written over it.
		Assert.Equal((int)Admob, PlayerPrefs.GetInt("PribevoEngine_ProviderOrder_0", -1));
	}

	[Fact]
	public void MobileCoreConfirmationsReloadOrQuitOnlyOnBackAndQuit()
	{
		ads.showInterstitialOnExit = true;
		Interstitials(MobileCore);
		Launch();
		ads.ShowInterstitial(AnalyticsAdPosition.Offerwall);
		// This confirmation, sent while no quit is in progress, only makes MobileCore ready again,
		// which lets it supply the exit ad below.
		adsObject.SendMessage("OnRawEvent", "CONFIRMATION|INTERSTITIAL_QUIT");
		ads.QuitApp();
		Assert.Contains("InterstitialImpression / Exit / MobileCore", Log);
		adsObject.SendMessage("OnRawEvent", "CONFIRMATION|INTERSTITIAL_NOT_READY");
		adsObject.SendMessage("OnRawEvent", "CONFIRMATION|INTERSTITIAL_SHOW_ERROR");
		// Not-ready and show-error confirmations leave the exit ad waiting.
		Assert.False(Quit);
		adsObject.SendMessage("OnRawEvent", "CONFIRMATION|INTERSTITIAL_QUIT");
		Assert.True(Quit);
	}

	[Fact]
	public void AdColonyVideoFinishedReportsCompletionOnlyWhenShown()
	{
		Videos(VideoRewardProvider.AdColony);
		Launch();
		ads.ShowVideoReward();
		AdColony.OnVideoFinished(true);
		Assert.Equal(VideoRewardResult.Finished, PribevoEngineAds.VideoRewardStatus);
		Assert.Contains("ANALYTICS - VideoRewardComplete / VideoReward / AdColony", Log);

		ads.ShowVideoReward();
		AdColony.OnVideoFinished(false);
		Assert.Equal(VideoRewardResult.Skipped, PribevoEngineAds.VideoRewardStatus);
		// A false finish sets Skipped and adds no second completion.
		Assert.Equal(1, Count("VideoRewardComplete"));
	}
}
