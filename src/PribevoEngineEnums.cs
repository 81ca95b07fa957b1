// The numbers of InterstitialProvider and VideoRewardProvider are the ones that
// PribevoEngineAds.LoadPrefs maps back from the saved order.
public enum InterstitialProvider
{
	Admob = 0,
	Heyzap = 1,
	StartApp = 2,
	UnityAds = 3,
	MobileCore = 4,
	FbAudienceNetwork = 5,
	AdColony = 6,
	AppLovin = 7
}

public enum VideoRewardProvider
{
	UnityAds = 0,
	AppLovin = 1,
	AdColony = 2
}

public enum BannerProvider
{
	Admob,
	FbAudienceNetwork
}

// The first member is the status before any video; it must not be Showing, or ShowVideoReward never
// runs.
public enum VideoRewardResult
{
	Finished,
	Skipped,
	Showing,
	Failed
}

public enum AnalyticsCategory
{
	InterstitialImpression,
	InterstitialComplete,
	InterstitialClick,
	VideoRewardPlay,
	VideoRewardComplete
}

public enum AnalyticsAdPosition
{
	Start,
	Exit,
	Offerwall,
	VideoReward
}

public enum AnalyticsAdProvider
{
	Admob,
	Heyzap,
	StartApp,
	UnityAds,
	MobileCore,
	FbAudienceNetwork,
	AdColony,
	AppLovin
}
