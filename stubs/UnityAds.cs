// Stand-in for the Unity Ads plugin (namespace UnityEngine.Advertisements), an ad service that can't
// be had here. There is no network: once initialized an ad is always ready, as Unity Ads fetches by
// itself. CloseShownAd plays the device's part: the viewer closes the ad on screen, which hands the
// result to the callback given with Show.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		private static bool initialized;
		private static ShowOptions shownOptions;

		public static void Initialize(string _gameId)
		{
			Debug.Log("Unity Ads plugin - initialized for game " + _gameId);
			initialized = true;
		}

		public static bool IsReady()
		{
			return initialized;
		}

		public static void Show(string _placementId, ShowOptions _options = null)
		{
			Debug.Log("Unity Ads plugin - showing " + _placementId);
			shownOptions = _options;
		}

		public static void CloseShownAd(ShowResult _result)
		{
			Debug.Log("Unity Ads plugin - ad closed: " + _result);
			if (shownOptions != null)
			{
				shownOptions.resultCallback(_result);
			}
		}
	}
}
