// Stand-in for StartApp's Unity plugin, an ad service that can't be had here. There is no network: a
// requested ad loads at once, and showing it uses it up until the next loadAd. CloseShownAd plays
// the device's part: the viewer closes the ad on screen.
using UnityEngine;

public class StartAppWrapper
{
	public interface AdDisplayListener
	{
		void adHidden();
	}

	private static AdDisplayListener displayListener;
	private static bool loaded;

	public static void init()
	{
		Debug.Log("StartApp plugin - started");
	}

	public static void loadAd()
	{
		Debug.Log("StartApp plugin - ad loaded");
		loaded = true;
	}

	public static bool isAdReady()
	{
		return loaded;
	}

	public static void showAd(AdDisplayListener _listener)
	{
		Debug.Log("StartApp plugin - showing ad");
		loaded = false;
		displayListener = _listener;
	}

	public static void CloseShownAd()
	{
		Debug.Log("StartApp plugin - ad closed");
		displayListener.adHidden();
	}
}
