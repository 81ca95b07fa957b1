// Stand-in for Facebook Audience Network's Unity plugin (namespace AudienceNetwork), an ad service
// that can't be had here. There is no network: LoadAd loads at once and calls the ad's DidLoad
// callback. CloseShownAd plays the device's part: the viewer closes the interstitial on screen.
using System;
using UnityEngine;

namespace AudienceNetwork
{
	public enum AdSize { BANNER_HEIGHT_50 }

	public enum AdPosition { TOP, BOTTOM }

	public class AdView
	{
		public Action AdViewDidLoad;

		private string placementId;

		public AdView(string _placementId, AdSize _size)
		{
			placementId = _placementId;
		}

		public void Register(GameObject _gameObject)
		{
		}

		public void LoadAd()
		{
			Debug.Log("Facebook plugin - banner " + placementId + " loaded");
			AdViewDidLoad();
		}

		public void Show(AdPosition _position)
		{
			Debug.Log("Facebook plugin - banner " + placementId + " shown at " + _position);
		}

		public void Dispose()
		{
			Debug.Log("Facebook plugin - banner " + placementId + " released");
		}
	}

	public class InterstitialAd
	{
		private static InterstitialAd shownAd;

		public Action InterstitialAdDidLoad;
		public Action InterstitialAdDidClose;

		private string placementId;

		public InterstitialAd(string _placementId)
		{
			placementId = _placementId;
		}

		public void Register(GameObject _gameObject)
		{
		}

		public void LoadAd()
		{
			Debug.Log("Facebook plugin - interstitial " + placementId + " loaded");
			InterstitialAdDidLoad();
		}

		public void Show()
		{
			Debug.Log("Facebook plugin - showing interstitial " + placementId);
			shownAd = this;
		}

		public void Dispose()
		{
			Debug.Log("Facebook plugin - interstitial " + placementId + " released");
		}

		public static void CloseShownAd()
		{
			InterstitialAd closedAd = shownAd;
			shownAd = null;
			Debug.Log("Facebook plugin - interstitial " + closedAd.placementId + " closed");
			closedAd.InterstitialAdDidClose();
		}
	}
}
