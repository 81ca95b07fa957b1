/*
 * Drives each ad feature end to end: the AdsTest base builds the component object, each test sets
 * inspector fields, calls Launch, then calls the public methods, sends Update, OnRawEvent or
 * OnDestroy, and closes ads through each network's static close call. Assertions read the captured
 * console log, the provider order arrays and PlayerPrefs, so they check both what is reported and
 * what is remembered. Where a test calls NewAds part way, the second object starts over the same
 * PlayerPrefs and static flags, which behaves like a second launch.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static InterstitialProvider;

/// <summary>
/// One test for each feature, through PribevoEngineAds and the wrappers as the program joins them.
/// </summary>
public class FeatureTests : AdsTest
{
	[Fact]
	public void StartUpInitialisesBannerThenInterstitialsThenVideosWithTheirIds()
	{
		ads.initBannerSystem = true;
		ads.bannerAdmobID = "admob-banner";
		ads.interstitialHeyzapID = "heyzap-id";
		ads.interstitialUnityAdsID = "unityads-id";
		ads.interstitialMobileCoreID = "mobilecore-hash";
		// The log order asserted below differs from this list, so startup initialises the
		// interstitial networks in a sequence that does not follow the inspector order.
		Interstitials(MobileCore, Heyzap, StartApp, FbAudienceNetwork, InterstitialProvider.AppLovin, Admob);
		Videos(VideoRewardProvider.UnityAds, VideoRewardProvider.AdColony);
		Launch();

		Assert.NotNull(adsObject.GetComponent<MobileCoreProvider>());
		// The trailing newline keeps the interstitial step from matching inside "ADMOB -
		// Initializing Banner", which works because Log strips carriage returns.
		string[] steps = { "ADMOB - Initializing Banner", "Initializing interstitial providers", "ADMOB - Initializing\n",
			"Heyzap plugin - started for publisher heyzap-id", "STARTAPP - Initializing", "MobileCore plugin - started for mobilecore-hash",
			"FACEBOOK - Initializing", "APPLOVIN - Initializing Interstitial", "Initializing video reward providers", "Unity Ads plugin - initialized for game unityads-id", "AdColony plugin - configured app adcolony-app" };
		int position = 0;
		foreach (string step in steps)
		{
			// Each search starts where the previous step was found, so the steps must appear in
			// this order; a miss gives -1 and fails with the step as the message.
			position = Log.IndexOf(step, position);
			Assert.True(position >= 0, step);
		}

		ads = NewAds();
		Interstitials(Admob);
		Launch();
		// NewAds adds a MobileCoreProvider, so its absence here shows that startup removes the
		// component when MobileCore is not in the order.
		Assert.Null(adsObject.GetComponent<MobileCoreProvider>());
	}

	[Fact]
	public void BannersShowHideAndCancelOnAdmobAndFacebook()
	{
		ads.initBannerSystem = true;
		ads.bannerAdmobID = "admob-banner";
		Launch();
		ads.ShowBanner((int)AdPosition.Top);
		ads.HideBanner();
		ads.CancelBanner();
		Assert.Contains("banner admob-banner shown at Top", Log);
		Assert.Contains("banner admob-banner hidden", Log);
		Assert.Contains("banner admob-banner released", Log);

		ads = NewAds();
		ads.initBannerSystem = true;
		ads.bannerProviderSelected = BannerProvider.FbAudienceNetwork;
		ads.bannerFacebookID = "facebook-banner";
		Launch();
		// For Admob the log names the position "Top", while Facebook given 0 logs "BOTTOM".
		ads.ShowBanner(0);
		Assert.Contains("banner facebook-banner shown at BOTTOM", Log);
		ads.HideBanner();
		// On Facebook, hiding the banner releases it rather than just hiding it.
		Assert.Contains("banner facebook-banner released", Log);
	}

	[Fact]
	public void InterstitialShowsFirstReadyNetworkThenRotatesAndSavesTheOrder()
	{
		Interstitials(Admob, Heyzap, StartApp, FbAudienceNetwork);
		Launch();
		ads.ShowInterstitial(AnalyticsAdPosition.Offerwall);
		Assert.Contains("ANALYTICS - InterstitialImpression / Offerwall / Admob", Log);
		// The shown network moves to the end: [Admob, Heyzap, StartApp, FbAudienceNetwork] becomes
		// [Heyzap, StartApp, FbAudienceNetwork, Admob], and each slot is saved under its index.
		Assert.Equal(new[] { Heyzap, StartApp, FbAudienceNetwork, Admob }, ads.interstitialProviderOrder);
		Assert.Equal((int)Heyzap, PlayerPrefs.GetInt("PribevoEngine_ProviderOrder_0", -1));
		Assert.Equal((int)Admob, PlayerPrefs.GetInt("PribevoEngine_ProviderOrder_3", -1));

		// Admob's ad is used up, so the next one comes from the middle of the order.
		ads.interstitialProviderOrder = new[] { Admob, Heyzap, StartApp, FbAudienceNetwork };
		ads.ShowInterstitial(AnalyticsAdPosition.Offerwall);
		Assert.Contains("InterstitialImpression / Offerwall / Heyzap", Log);
		// Only the network that showed moves to the end; the skipped Admob keeps first place.
		Assert.Equal(new[] { Admob, StartApp, FbAudienceNetwork, Heyzap }, ads.interstitialProviderOrder);
	}

	[Fact]
	public void StartInterstitialIsRetriedEachFrameUntilOneShows()
	{
		Interstitials(Admob);
		Launch();
		ads.ShowInterstitial(AnalyticsAdPosition.Offerwall);
		ads.showInterstitialOnStart = true;
		adsObject.SendMessage("Update");
		adsObject.SendMessage("Update");
		// Admob's single ad was used by the first show, so each Update retries the start
		// interstitial and logs one failure.
		Assert.Equal(2, Count("There was no Interstitial available to show"));

		InterstitialAd.CloseShownAd();
		adsObject.SendMessage("Update");
		adsObject.SendMessage("Update");
		Assert.Equal(1, Count("InterstitialImpression / Start / Admob"));
		// After the close, the first Update shows the ad and the second makes no attempt, so the
		// start flag clears once an ad shows.
		Assert.Equal(2, Count("There was no Interstitial available to show"));
	}

	[Fact]
	public void ClosedOfferWallGetsOneInterstitialAttempt()
	{
		Interstitials(Admob);
		ads.showInterstitialOnEmptyOfferWall = true;
		Launch();
		MoreGamesRetriever.ClosedWithListEmpty = true;
		adsObject.SendMessage("Update");
		adsObject.SendMessage("Update");
		// The flag is read once: two Updates give one impression.
		Assert.Equal(1, Count("InterstitialImpression / Offerwall / Admob"));

		MoreGamesRetriever.ClosedWithError = true;
		adsObject.SendMessage("Update");
		adsObject.SendMessage("Update");
		Assert.Equal(1, Count("There was no Interstitial available to show"));
		// The error flag also gets one attempt, which fails because Admob's ad is used up, and it
		// is then cleared.
		Assert.False(MoreGamesRetriever.ClosedWithError);
	}

	[Fact]
	public void VideoRewardPlaysReportsAndRotates()
	{
		// The Unity Ads game id comes from the interstitial Unity Ads field, as the startup test's
		// log shows.
		ads.interstitialUnityAdsID = "unityads-id";
		Videos(VideoRewardProvider.UnityAds, VideoRewardProvider.AppLovin);
		Launch();
		Assert.True(ads.CheckVideoRewardAvailable());
		ads.ShowVideoReward();
		Assert.Equal(VideoRewardResult.Showing, PribevoEngineAds.VideoRewardStatus);
		Assert.Contains("ANALYTICS - VideoRewardPlay / VideoReward / UnityAds", Log);
		Advertisement.CloseShownAd(ShowResult.Finished);
		Assert.Equal(VideoRewardResult.Finished, PribevoEngineAds.VideoRewardStatus);
		Assert.Contains("ANALYTICS - VideoRewardComplete / VideoReward / UnityAds", Log);
		// Unity Ads moves behind AppLovin only after a finished video, so the next ShowVideoReward
		// picks AppLovin.
		Assert.Equal(new[] { VideoRewardProvider.AppLovin, VideoRewardProvider.UnityAds }, ads.videoRewardProviderOrder);

		ads.ShowVideoReward();
		Assert.Contains("VideoRewardPlay / VideoReward / AppLovin", Log);
		AppLovin.CloseShownAd(true);
		Assert.Equal(VideoRewardResult.Finished, PribevoEngineAds.VideoRewardStatus);
		Assert.Contains("VideoRewardComplete / VideoReward / AppLovin", Log);
	}

	[Fact]
	public void QuitShowsTheExitAdAndQuitsWhenItCloses()
	{
		ads.showInterstitialOnExit = true;
		Interstitials(Admob);
		Launch();
		ads.QuitApp();
		Assert.Contains("InterstitialImpression / Exit / Admob", Log);
		// The exit ad holds back quitting until it closes.
		Assert.False(Quit);
		InterstitialAd.CloseShownAd();
		Assert.True(Quit);
	}

	[Fact]
	public void SavedOrderIsLoadedOnTheNextLaunch()
	{
		ads.versionNumber = 2;
		Interstitials(Admob, Heyzap);
		Videos(VideoRewardProvider.UnityAds, VideoRewardProvider.AdColony);
		Launch();
		ads.ShowInterstitial(AnalyticsAdPosition.Offerwall);
		ads.ShowVideoReward();

		ads = NewAds();
		ads.versionNumber = 2;
		Interstitials(Admob, Heyzap);
		Videos(VideoRewardProvider.UnityAds, VideoRewardProvider.AdColony);
		Launch();
		// The second launch with the same version number loads the saved orders in place of the
		// inspector ones. The video order was saved even though its ad was never closed.
		Assert.Equal(new[] { Heyzap, Admob }, ads.interstitialProviderOrder);
		Assert.Equal(new[] { VideoRewardProvider.AdColony, VideoRewardProvider.UnityAds }, ads.videoRewardProviderOrder);
	}

	[Fact]
	public void RoutineChecksRunEverySecondsToCheck()
	{
		Interstitials(Admob, MobileCore);
		Videos(VideoRewardProvider.AppLovin);
		ads.secondsToCheckInterstitialProviders = 1f;
		ads.secondsToCheckVideoRewardProviders = 2f;
		Launch();
		ads.ShowInterstitial(AnalyticsAdPosition.Offerwall);
		Time.deltaTime = 0.6f;
		adsObject.SendMessage("Update");
		Assert.DoesNotContain("Routine check", Log);

		adsObject.SendMessage("Update");
		// With 0.6 s per Update, the second Update brings the total to 1.2 s, which passes the 1 s
		// interstitial interval but not the 2 s video interval. Admob reports no ad, because its
		// one ad was used by the show, and so it requests another.
		Assert.Contains("ADMOB - Routine check: False\nADMOB - Requesting Interstitial", Log);
		Assert.Contains("MOBILE CORE (automatic fetch) - Routine check: True", Log);
		Assert.DoesNotContain("APPLOVIN - Video Reward routine check", Log);

		adsObject.SendMessage("Update");
		adsObject.SendMessage("Update");
		Assert.Contains("ADMOB - Routine check: True", Log);
		// By the fourth Update the total is 2.4 s, which passes the 2 s video interval.
		Assert.Contains("APPLOVIN - Video Reward routine check: True", Log);
	}

	[Fact]
	public void NetworkEventsReachTheWrappers()
	{
		Interstitials(MobileCore, InterstitialProvider.AdColony);
		Launch();
		ads.ShowInterstitial(AnalyticsAdPosition.Offerwall);
		// The raw event is a pipe-separated string; a click is logged against the last shown
		// position, Offerwall.
		adsObject.SendMessage("OnRawEvent", "AD_UNIT_EVENT|ad_unit_interstitial|AD_UNIT_CLICK|DEFAULT");
		Assert.Contains("ANALYTICS - InterstitialClick / Offerwall / MobileCore", Log);
		adsObject.SendMessage("OnRawEvent", "CONFIRMATION|INTERSTITIAL_BACK");
		ads.ShowInterstitial(AnalyticsAdPosition.Start);
		ads.ShowInterstitial(AnalyticsAdPosition.Start);
		// After the back confirmation, the two Start calls give one impression from each network.
		Assert.Contains("InterstitialImpression / Start / MobileCore", Log);

		Assert.Contains("InterstitialImpression / Start / AdColony", Log);
		// AdColony's finish callback reports completion against the Start position.
		AdColony.OnVideoFinished(true);
		Assert.Contains("ANALYTICS - InterstitialComplete / Start / AdColony", Log);
	}

	[Fact]
	public void OnDestroyReleasesAdmobAndFacebookAds()
	{
		ads.initBannerSystem = true;
		ads.bannerAdmobID = "admob-banner";
		Interstitials(FbAudienceNetwork);
		ads.interstitialFacebookID = "facebook-interstitial";
		Launch();
		ads.ShowBanner(0);
		adsObject.SendMessage("OnDestroy");
		Assert.Contains("Admob plugin - banner admob-banner released", Log);
		Assert.Contains("Facebook plugin - interstitial facebook-interstitial released", Log);
	}
}
