/*
 * Wraps the Android MobileCore plugin as one interstitial source for PribevoEngineAds, which takes
 * this component from its own GameObject and calls Initialize, CheckReady, ShowInterstitial and
 * CheckRoutine. Initialize builds the plugin wrapper, registers this object for ad-unit events and
 * loads the first interstitial. Plugin messages reach OnRawEvent, which passes them to the
 * wrapper. Clicks come back through OnAdUnitEvent and close results through OnConfirmation. When
 * an ad closes, the static PribevoEngineAds.IsQuitting decides between quitting the app and
 * loading the next ad.
 */
using UnityEngine;


public class MobileCoreProvider : MonoBehaviour, UnityAndroid.MobilecoreOnAdUnitEventListener, UnityAndroid.MobilecoreCallbackListener
{

	private string interstitialID;

	private UnityAndroid.MobilecoreAndroid mobileCoreAndroid;

	// PribevoEngineAnalytics
	private PribevoEngineAnalytics pribevoEngineAnalytics;
	/// <summary>
	/// Set by ShowInterstitial so that a later click event is reported with the same ad position.
	/// </summary>
	private AnalyticsAdPosition lastPosition;

	private PribevoEngineAds pribevoEngineAds;



	void Awake()
	{
		pribevoEngineAds = gameObject.GetComponent<PribevoEngineAds>();
	}

	/// <summary>
	/// Destroys itself unless the interstitial system lists MobileCore. PribevoEngineAds sets that
	/// flag in Awake, which finishes before any Start.
	/// </summary>
	void Start ()
	{
		bool canInitialize = false;
		if (pribevoEngineAds.initInterstitialSystem && pribevoEngineAds.IsInterstitialMobileCoreEnable)
		{
			canInitialize = true;
		}
		if (!canInitialize)
		{
			Destroy(this);
		}
	}


	public void Initialize(string _interstitialID, GameObject _recipientGameObject, PribevoEngineAnalytics _pribevoEngineAnalytics)
	{
		PribevoEngine.PostDebug("MOBILECORE - Initializing");
		interstitialID = _interstitialID;
		
		pribevoEngineAnalytics = _pribevoEngineAnalytics;
		
		// The wrapper is bound to this GameObject and to the single ad unit name that CheckReady,
		// RequestInterstitial and OnAdUnitEvent also use.
		mobileCoreAndroid = new UnityAndroid.MobilecoreAndroid(interstitialID, 1, gameObject, new string [] {"ad_unit_interstitial"});
		mobileCoreAndroid.SetAdUnitEventListener(this);
		
		RequestInterstitial();
	}


	public bool CheckReady()
	{
		// Readiness is asked for the same unit and trigger that RequestInterstitial loads.
		return mobileCoreAndroid.IsReady("ad_unit_interstitial", "DEFAULT");
	}


	public void ShowInterstitial(AnalyticsAdPosition _position)
	{
		PribevoEngine.PostDebug("MOBILECORE - Showing Interstitial");
		mobileCoreAndroid.ShowInterstitial();
		lastPosition = _position;
		PribevoEngineAnalytics.SendAdAnalytic(AnalyticsCategory.InterstitialImpression, lastPosition, AnalyticsAdProvider.MobileCore);
	}

	
	public void CheckRoutine()
	{
		PribevoEngine.PostDebug("MOBILE CORE (automatic fetch) - Routine check: "+CheckReady());
	}


	#region Delegates
	
	private void RequestInterstitial()
	{
		PribevoEngine.PostDebug("MOBILE CORE - Requesting Interstitial");
		mobileCoreAndroid.LoadAdUnit("ad_unit_interstitial", new string[]{"DEFAULT"});
	}
	
	
	public void OnRawEvent(string rawEventString)
	{
		// Messages that arrive before Initialize has created the wrapper are dropped.
		if(mobileCoreAndroid != null)
		{
			mobileCoreAndroid.ProcessRawEvent(rawEventString);
		}
	}
	
	
	public void OnAdUnitEvent(string adUnit, string eventType, string[] triggers)
	{
		// Only clicks on the interstitial unit are counted. The comparison ignores case, and any
		// other event type is ignored.
		if (adUnit.Equals("ad_unit_interstitial", System.StringComparison.OrdinalIgnoreCase) && eventType.Equals("AD_UNIT_CLICK", System.StringComparison.OrdinalIgnoreCase))
		{
			PribevoEngine.PostDebug("MOBILECORE - Clicked Interstitial");
			PribevoEngineAnalytics.SendAdAnalytic(AnalyticsCategory.InterstitialClick, lastPosition, AnalyticsAdProvider.MobileCore);
		}
	}
	
	
	public void OnConfirmation(string responseString)
	{
		switch (responseString)
		{
			case "INTERSTITIAL_BACK":
			{
				PribevoEngine.PostDebug("MOBILECORE - Back Interstitial");
				// After an exit interstitial is closed, the app quits here. Otherwise the next
				// interstitial is loaded so CheckReady can succeed again.
				if (PribevoEngineAds.IsQuitting)
				{
					Application.Quit();
				}
				else
				{
					RequestInterstitial();	
				}
				break;
			}
			case "INTERSTITIAL_QUIT":
			{
				PribevoEngine.PostDebug("MOBILECORE - Quit Interstitial");
				if (PribevoEngineAds.IsQuitting)
				{
					Application.Quit();
				}
				else
				{
					RequestInterstitial();	
				}
				break;
			}
			// Not-ready, already-showing and show-error results take no action and do not request
			// a new ad.
			case "INTERSTITIAL_NOT_READY":
				break;
			case "INTERSTITIAL_ALREADY_SHOWING":
				break;
			case "INTERSTITIAL_SHOW_ERROR":
				break;
		}
	}
	
	
	#endregion
}
