// Stand-in for AppLovin's Unity plugin, an ad service that can't be had here. Its SDK key lives in
// the app's settings. There is no network: a preloaded ad is ready at once, and showing it uses it up
// until the next load. Events reach the listener that SetAdEventListener gave. CloseShownAd plays the
// device's part: the viewer closes the ad on screen, after watching a rewarded video to its end or not.
using System;
using UnityEngine;

public class AppLovin
{
	private static Action<string> adEventListener;
	private static bool interstitialLoaded;
	private static bool rewardedLoaded;
	private static bool rewardedShown;

	public static void InitializeSdk()
	{
		Debug.Log("AppLovin plugin - SDK initialized");
	}

	public static void SetAdEventListener(Action<string> _listener)
	{
		adEventListener = _listener;
	}

	public static void PreloadInterstitial()
	{
		Debug.Log("AppLovin plugin - interstitial loaded");
		interstitialLoaded = true;
	}

	public static bool HasPreloadedInterstitial()
	{
		return interstitialLoaded;
	}

	public static void ShowInterstitial()
	{
		Debug.Log("AppLovin plugin - showing interstitial");
		interstitialLoaded = false;
		rewardedShown = false;
	}

	public static void LoadRewardedInterstitial()
	{
		Debug.Log("AppLovin plugin - rewarded video loaded");
		rewardedLoaded = true;
	}

	public static bool IsIncentInterstitialReady()
	{
		return rewardedLoaded;
	}

	public static void ShowRewardedInterstitial()
	{
		Debug.Log("AppLovin plugin - showing rewarded video");
		rewardedLoaded = false;
		rewardedShown = true;
	}

	public static void CloseShownAd(bool _watchedToEnd)
	{
		Debug.Log("AppLovin plugin - ad closed");
		if (rewardedShown)
		{
			adEventListener(_watchedToEnd ? "REWARDAPPROVEDINFO" : "USERCLOSEDEARLY");
			adEventListener("HIDDENREWARDED");
		}
		else
		{
			adEventListener("HIDDENINTER");
		}
	}
}
