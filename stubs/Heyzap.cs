// Stand-in for Heyzap's Unity plugin, an ad service that can't be had here. There is no network: a
// fetched interstitial is available at once, and showing it uses it up until the next fetch.
// CloseShownAd plays the device's part: the viewer closes the interstitial on screen.
using UnityEngine;

public class HeyzapAds
{
	public const int FLAG_NO_OPTIONS = 0;

	public static void Start(string _publisherId, int _options)
	{
		Debug.Log("Heyzap plugin - started for publisher " + _publisherId);
	}
}

public class HZInterstitialAd
{
	public delegate void AdDisplayListener(string _adState, string _adTag);

	private static AdDisplayListener displayListener;
	private static bool available;

	public static void SetDisplayListener(AdDisplayListener _listener)
	{
		displayListener = _listener;
	}

	public static void Fetch()
	{
		Debug.Log("Heyzap plugin - interstitial fetched");
		available = true;
	}

	public static bool IsAvailable()
	{
		return available;
	}

	public static void Show()
	{
		Debug.Log("Heyzap plugin - showing interstitial");
		available = false;
	}

	public static void CloseShownAd()
	{
		Debug.Log("Heyzap plugin - interstitial closed");
		displayListener("hide", "default");
	}
}
