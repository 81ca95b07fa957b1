// Stand-in for Google Mobile Ads' Unity plugin (Admob), an ad service that can't be had here. There
// is no network: a requested ad loads at once, and a shown interstitial is used up until it is
// loaded again. CloseShownAd plays the device's part: the viewer closes the interstitial on screen.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class BannerView
	{
		private string adUnitId;
		private AdPosition position;

		public BannerView(string _adUnitId, AdSize _adSize, AdPosition _position)
		{
			adUnitId = _adUnitId;
			position = _position;
		}

		public void LoadAd(AdRequest _request)
		{
			Debug.Log("Admob plugin - banner " + adUnitId + " loaded");
		}

		public void Show()
		{
			Debug.Log("Admob plugin - banner " + adUnitId + " shown at " + position);
		}

		public void Hide()
		{
			Debug.Log("Admob plugin - banner " + adUnitId + " hidden");
		}

		public void Destroy()
		{
			Debug.Log("Admob plugin - banner " + adUnitId + " released");
		}
	}

	public class InterstitialAd
	{
		private static InterstitialAd shownAd;

		public event EventHandler<EventArgs> OnAdClosed;

		private string adUnitId;
		private bool loaded;

		public InterstitialAd(string _adUnitId)
		{
			adUnitId = _adUnitId;
		}

		public void LoadAd(AdRequest _request)
		{
			Debug.Log("Admob plugin - interstitial " + adUnitId + " loaded");
			loaded = true;
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			Debug.Log("Admob plugin - showing interstitial " + adUnitId);
			loaded = false;
			shownAd = this;
		}

		public void Destroy()
		{
			Debug.Log("Admob plugin - interstitial " + adUnitId + " released");
		}

		public static void CloseShownAd()
		{
			InterstitialAd closedAd = shownAd;
			shownAd = null;
			Debug.Log("Admob plugin - interstitial " + closedAd.adUnitId + " closed");
			closedAd.OnAdClosed(closedAd, EventArgs.Empty);
		}
	}
}
