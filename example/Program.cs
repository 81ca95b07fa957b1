// Does Unity's part, and no more: one GameObject with the ad components and the inspector's values,
// Awake, Start and a few frames, then what a game and its player do once each. The ad networks are
// the stand-ins in stubs/, which write to the log what a player would see.
using UnityEngine;
using UnityEngine.Advertisements;

GameObject adsObject = new GameObject();
adsObject.AddComponent<PribevoEngineAnalytics>();
PribevoEngineAds ads = adsObject.AddComponent<PribevoEngineAds>();
adsObject.AddComponent<MobileCoreProvider>();

ads.versionNumber = 1;
ads.initBannerSystem = true;
ads.bannerProviderSelected = BannerProvider.Admob;
ads.bannerAdmobID = "admob-banner";
ads.initInterstitialSystem = true;
ads.interstitialAdmobID = "admob-interstitial";
ads.interstitialMobileCoreID = "mobilecore-dev-hash";
ads.interstitialAdColonyID = "adcolony-app";
ads.interstitialAdColonyZoneID = "adcolony-zone";
ads.interstitialUnityAdsID = "unityads-game";
ads.interstitialProviderOrder = new InterstitialProvider[] { InterstitialProvider.Admob, InterstitialProvider.AdColony, InterstitialProvider.MobileCore };
ads.secondsToCheckInterstitialProviders = 0.05f;
ads.showInterstitialOnStart = true;
ads.showInterstitialOnExit = true;
ads.initVideoRewardSystem = true;
ads.videoRewardProviderOrder = new VideoRewardProvider[] { VideoRewardProvider.UnityAds, VideoRewardProvider.AdColony };
ads.secondsToCheckVideoRewardProviders = 0.05f;

adsObject.SendMessage("Awake");
adsObject.SendMessage("Start");
Time.deltaTime = 0.02f;
for (int frame = 0; frame < 3; frame++)
{
	adsObject.SendMessage("Update");
}

ads.ShowBanner((int)GoogleMobileAds.Api.AdPosition.Bottom);
ads.HideBanner();
ads.ShowInterstitial(AnalyticsAdPosition.Offerwall);

if (ads.CheckVideoRewardAvailable())
{
	VideoRewardProvider videoNetwork = ads.videoRewardProviderOrder[0];
	ads.ShowVideoReward();
	// The player watches the video to its end, and the network's plugin tells so.
	if (videoNetwork == VideoRewardProvider.UnityAds)
	{
		Advertisement.CloseShownAd(ShowResult.Finished);
	}
	else
	{
		AdColony.OnVideoFinished(true);
	}
	Debug.Log("Video reward: " + PribevoEngineAds.VideoRewardStatus);
}

ads.QuitApp();
// The player presses back on the exit ad; the device sends that to the GameObject.
adsObject.SendMessage("OnRawEvent", "CONFIRMATION|INTERSTITIAL_BACK");
