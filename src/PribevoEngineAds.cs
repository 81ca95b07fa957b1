/*
 * Drives banners, interstitials and rewarded videos from one component, choosing among several ad
 * providers configured in the inspector. Awake restores the saved provider order and derives from
 * the order arrays which providers are enabled. Start then creates and initializes only those
 * providers, which is why the flags must be computed first. Show calls walk the order array and
 * use the first provider that reports ready, then move it to the back and save the new order, so
 * providers take turns across sessions. Update runs periodic readiness checks, the pending start
 * interstitial and the offer-wall interstitial.
 */
using UnityEngine;

public class PribevoEngineAds : MonoBehaviour {

	/// <summary>
	/// Compared against the version stored in PlayerPrefs: a stored value lower than this discards
	/// the saved order in favour of the inspector order.
	/// </summary>
	public int versionNumber;

	/// <summary>
	/// Set by QuitApp before the exit interstitial. It is read by ShowInterstitial and by
	/// MobileCoreProvider, which quit once the ad is done or when none can be shown.
	/// </summary>
	public static bool IsQuitting;
	/// <summary>
	/// Showing while a rewarded video plays, Failed when none could be shown. ShowVideoReward
	/// refuses to start another video while it is Showing.
	/// </summary>
	public static VideoRewardResult VideoRewardStatus;

	[Header("----- Banner Settings -----")]
	public bool initBannerSystem;
	public string bannerAdmobID;
	public string bannerFacebookID;
	public BannerProvider bannerProviderSelected;


	[Header("----- Interstitial Settings -----")]
	public bool initInterstitialSystem;
	public string interstitialAdmobID;
	public string interstitialHeyzapID;
	public string interstitialUnityAdsID;
	public string interstitialMobileCoreID;
	public string interstitialFacebookID;
	public string interstitialAdColonyID;
	public string interstitialAdColonyZoneID;


	/// <summary>
	/// Period in seconds of the interstitial readiness check.
	/// secondsToCheckInterstitialProvidersFlag accumulates frame time toward it.
	/// </summary>
	public float secondsToCheckInterstitialProviders = 30f;
	private float secondsToCheckInterstitialProvidersFlag;


	/// <summary>
	/// Priority list read front to back by ShowInterstitial and reordered after each show. Its
	/// contents also decide which providers get created, and it is persisted by index.
	/// </summary>
	public InterstitialProvider[] interstitialProviderOrder = new InterstitialProvider[4];

	/// <summary>
	/// Cleared only after a start interstitial is actually shown, so Update keeps retrying every
	/// frame until one is ready.
	/// </summary>
	public bool showInterstitialOnStart;
	public bool showInterstitialOnExit;
	public bool showInterstitialOnEmptyOfferWall;


	/// <summary>
	/// One flag per provider, true when its type appears anywhere in interstitialProviderOrder.
	/// Interstitial setup creates provider objects only for flags that are set.
	/// </summary>
	private bool isInterstitialAdmobEnable;
	private bool isInterstitialHeyzapEnable;
	private bool isInterstitialStartAppEnable;
	private bool isInterstitialUnityAdsEnable;
	private bool isInterstitialMobileCoreEnable;
	private bool isInterstitialFbAudienceNetworkEnable;
	private bool isInterstitialAdColonyEnable;
	private bool isInterstitialAppLovinEnable;

	private bool interstitialsInitialized;



	[Header("----- Video Reward Settings -----")]
	public bool initVideoRewardSystem;

	/// <summary>
	/// Cap on rewarded videos per provider. Each counter below counts shows in the current session
	/// and is not saved.
	/// </summary>
	public int videosLimitPerSession = 4;
	private int videosLimitActual_UnityAds;
	private int videosLimitActual_AdColony;
	private int videosLimitActual_AppLovin;


	public float secondsToCheckVideoRewardProviders = 60f;
	private float secondsToCheckVideoRewardProvidersFlag;

	
	/// <summary>
	/// Same role as interstitialProviderOrder, for rewarded videos.
	/// </summary>
	public VideoRewardProvider[] videoRewardProviderOrder = new VideoRewardProvider[2];


	private bool isVideoRewardUnityAdsEnable;
	private bool isVideoRewardAppLovinEnable;
	private bool isVideoRewardAdColonyEnable;

	private bool videoRewardsInitialized;



	/// <summary>
	/// Most providers are plain objects created in Start. MobileCoreProvider is a component taken
	/// from this GameObject.
	/// </summary>
	private AdmobProvider admobProvider;
	private HeyzapProvider heyzapProvider;
	private StartAppProvider startAppProvider;
	private UnityAdsProvider unityAdsProvider;
	private MobileCoreProvider mobileCoreProvider;
	private FacebookProvider facebookProvider;
	private AdColonyProvider adColonyProvider;
	private AppLovinProvider appLovinProvider;



	private PribevoEngineAnalytics pribevoEngineAnalytics;

	#region Initialization and properties

	public bool IsInterstitialAppLovinEnable
	{
		get { return isInterstitialAppLovinEnable; }
	}

	/// <summary>
	/// MobileCoreProvider.Start reads this, which is valid because Awake sets the flag before any
	/// Start runs.
	/// </summary>
	public bool IsInterstitialMobileCoreEnable
	{
		get { return isInterstitialMobileCoreEnable; }
	}

	public bool IsVideoRewardAppLovinEnable
	{
		get { return isVideoRewardAppLovinEnable; }
	}

	void Awake ()
	{
		pribevoEngineAnalytics = gameObject.GetComponent<PribevoEngineAnalytics>();
		PribevoEngine.PostDebug("Initializing ADS system");
		// LoadPrefs runs before the availability checks so the enable flags match the restored
		// order rather than the inspector one.
		LoadPrefs();
		if (initInterstitialSystem)
		{
			CheckInterstitialProvidersAvailable();
		}

		if (initVideoRewardSystem)
		{
			CheckVideoRewardProvidersAvailable();
		}
	}

	void Start ()
	{
		// The banner provider is created first so the interstitial setup can reuse the same Admob
		// or Audience Network object.
		if (initBannerSystem)
		{
			InitializeBannerProvider();
		}

		if (initInterstitialSystem)
		{
			InitializeInterstitialProviders();
		}

		if (initVideoRewardSystem)
		{
			InitializeVideoRewardsProviders();
		}
	}


	void Update ()
	{
		if (initInterstitialSystem && interstitialsInitialized)
		{
			// The timer restarts at zero rather than subtracting the period. At the default 30 s,
			// a frame that reaches 30.02 s resets to 0 and the extra 0.02 s is dropped.
			secondsToCheckInterstitialProvidersFlag += Time.deltaTime;
			if (secondsToCheckInterstitialProvidersFlag >= secondsToCheckInterstitialProviders)
			{
				secondsToCheckInterstitialProvidersFlag = 0f;
				// ENTER ROUTINE FUNCTION
				CheckInterstitialProvidersRoutine();
			}

			if (showInterstitialOnStart)
			{
				// Called every frame until a provider is ready. ShowInterstitial then clears
				// showInterstitialOnStart.
				ShowInterstitial(AnalyticsAdPosition.Start);
			}
			else
			{
				if (showInterstitialOnEmptyOfferWall)
				{
					// Both flags are cleared before showing, so one offer-wall close triggers one
					// interstitial attempt.
					if (MoreGamesRetriever.ClosedWithListEmpty || MoreGamesRetriever.ClosedWithError)
					{
						MoreGamesRetriever.ClosedWithListEmpty = false;
						MoreGamesRetriever.ClosedWithError = false;
						ShowInterstitial(AnalyticsAdPosition.Offerwall);
					}
				}
			}
		}

		if (initVideoRewardSystem && videoRewardsInitialized)
		{
			secondsToCheckVideoRewardProvidersFlag += Time.deltaTime;
			if (secondsToCheckVideoRewardProvidersFlag >= secondsToCheckVideoRewardProviders)
			{
				secondsToCheckVideoRewardProvidersFlag = 0f;
				// ENTER ROUTINE FUNCTION
				CheckVideoRewardProvidersRoutine();
			}
		}
	}


	void OnDestroy ()
	{
		// Only Admob and Audience Network get explicit teardown of their banner and interstitial.
		if (admobProvider!=null)
		{
			admobProvider.DestroyBanner();
			admobProvider.DestroyInterstitial();
		}
		if (facebookProvider!=null)
		{
			facebookProvider.DestroyBanner();
			facebookProvider.DestroyInterstitial();
		}
	}

	#endregion




	#region Public actions

	public void ShowBanner(int _positionID)
	{
		if (initBannerSystem)
		{
			// _positionID is passed only to Admob.
			switch (bannerProviderSelected)
			{
				case BannerProvider.Admob:
				{
					admobProvider.ShowBanner(_positionID);
				}
				break;
				case BannerProvider.FbAudienceNetwork:
				{
					facebookProvider.ShowBanner();
				}
				break;
			}
		}
		else
		{
			PribevoEngine.PostDebug("Trying to SHOW BANNER even if Banner system disabled, check PribevoEngine configuration...");
		}
	}


	public void CancelBanner()
	{
		if (initBannerSystem)
		{
			switch (bannerProviderSelected)
			{
				case BannerProvider.Admob:
				{
					admobProvider.DestroyBanner();
				}
				break;
				case BannerProvider.FbAudienceNetwork:
				{
					facebookProvider.DestroyBanner();
				}
				break;
			}
		}
		else
		{
			PribevoEngine.PostDebug("Trying to CANCEL BANNER even if Banner system disabled, check PribevoEngine configuration...");
		}
	}

	
	public void HideBanner()
	{
		if (initBannerSystem)
		{
			switch (bannerProviderSelected)
			{
				case BannerProvider.Admob:
				{
					admobProvider.HideBanner();
				}
				break;
				case BannerProvider.FbAudienceNetwork:
				{
					// This branch destroys the Audience Network banner, as CancelBanner does.
					facebookProvider.DestroyBanner();
				}
				break;
			}
		}
		else
		{
			PribevoEngine.PostDebug("Trying to HIDE BANNER even if Banner system disabled, check PribevoEngine configuration...");
		}
	}

	
	public void ShowInterstitial(AnalyticsAdPosition _flowPosition)
	{
		if (initInterstitialSystem)
		{
			bool showed = false;
			// Admob is only a placeholder value. It is read only when showed is true.
			InterstitialProvider lastInterstitialShown = InterstitialProvider.Admob;

			// The first ready provider wins. A provider is reached only if its type is in this
			// array, the same array that set its enable flag and so caused it to be created in
			// Start.
			for (int i = 0; i < interstitialProviderOrder.Length; i++)
			{
				switch (interstitialProviderOrder[i])
				{
					case InterstitialProvider.Admob:
					{
						if (admobProvider.CheckReady())
						{
							admobProvider.ShowInterstitial(_flowPosition);
							lastInterstitialShown = InterstitialProvider.Admob;
							showed = true;
						}
						break;
					}
					case InterstitialProvider.Heyzap:
					{
						if (heyzapProvider.CheckReady())
						{
							heyzapProvider.ShowInterstitial(_flowPosition);
							lastInterstitialShown = InterstitialProvider.Heyzap;
							showed = true;
						}
						break;
					}
					case InterstitialProvider.StartApp:
					{
						if (startAppProvider.CheckReady())
						{
							startAppProvider.ShowInterstitial(_flowPosition);
							lastInterstitialShown = InterstitialProvider.StartApp;
							showed = true;
						}
						break;
					}
					case InterstitialProvider.UnityAds:
					{
						// Unity Ads and AdColony are skipped while quitting, so the exit
						// interstitial can only come from the other providers.
						if (!IsQuitting)
						{
							if (unityAdsProvider.CheckReady())
							{
								unityAdsProvider.ShowInterstitial(_flowPosition);
								lastInterstitialShown = InterstitialProvider.UnityAds;
								showed = true;
							}
						}
						break;
					}
					case InterstitialProvider.MobileCore:
					{
						if (mobileCoreProvider.CheckReady())
						{
							mobileCoreProvider.ShowInterstitial(_flowPosition);
							lastInterstitialShown = InterstitialProvider.MobileCore;
							showed = true;
						}
						break;
					}
					case InterstitialProvider.FbAudienceNetwork:
					{
						if (facebookProvider.CheckReady())
						{
							facebookProvider.ShowInterstitial(_flowPosition);
							lastInterstitialShown = InterstitialProvider.FbAudienceNetwork;
							showed = true;
						}
						break;
					}
					case InterstitialProvider.AdColony:
					{
						if (!IsQuitting)
						{
							if (adColonyProvider.CheckReady())
							{
								adColonyProvider.ShowInterstitial(_flowPosition);
								lastInterstitialShown = InterstitialProvider.AdColony;
								showed = true;
							}
						}
						break;
					}
					case InterstitialProvider.AppLovin:
					{
						// AppLovin exposes separate readiness checks for interstitials and
						// rewarded videos.
						if (appLovinProvider.CheckInterstitialReady())
						{
							appLovinProvider.ShowInterstitial(_flowPosition);
							lastInterstitialShown = InterstitialProvider.AppLovin;
							showed = true;
						}
						break;
					}
				}
				if (showed)
				{
					break;
				}
			}
			if (showed)
			{
				// Check if this is the "start" interstitial, and set the check to false
				if (showInterstitialOnStart)
				{
					showInterstitialOnStart = false;
				}
				// Cascade
				NextInterstitialProvider(lastInterstitialShown);
			}
			else
			{
				PribevoEngine.PostDebug("There was no Interstitial available to show");

				// Check if this is the "quit" interstitial, and actually quit
				if (IsQuitting)
				{
					// When quitting and nothing could be shown, the app quits at once instead of
					// waiting for an ad to close.
					Application.Quit();
				}
			}
		}
		else
		{
			PribevoEngine.PostDebug("Trying to SHOW INTERSTITIAL even if Interstitial System disabled, check PribevoEngine configuration...");
		}
	}

	
	public bool CheckVideoRewardAvailable()
	{
		// Runs the same readiness and per-session cap tests as ShowVideoReward, without its
		// VideoRewardStatus check, and shows nothing. It returns false when the system is off or
		// when every listed provider fails.
		bool available = false;
		if (initVideoRewardSystem)
		{
			for (int i = 0; i < videoRewardProviderOrder.Length; i++)
			{
				switch (videoRewardProviderOrder[i])
				{
					case VideoRewardProvider.UnityAds:
					{
						if (unityAdsProvider.CheckReady() && videosLimitActual_UnityAds < videosLimitPerSession)
						{
							available = true;
						}
						break;
					}
					case VideoRewardProvider.AppLovin:
					{
						if (appLovinProvider.CheckVideoRewardReady() && videosLimitActual_AppLovin < videosLimitPerSession)
						{
							available = true;
						}
						break;
					}
					case VideoRewardProvider.AdColony:
					{
						if (adColonyProvider.CheckReady() && videosLimitActual_AdColony < videosLimitPerSession)
						{
							available = true;
						}
						break;
					}
				}
				if (available)
				{
					break;
				}
			}
		}
		return available;
	}
	
	public void ShowVideoReward()
	{
		if (initVideoRewardSystem)
		{
			// Rejects a second request while a video is marked Showing.
			if (VideoRewardStatus!=VideoRewardResult.Showing)
			{
				bool showed = false;
				VideoRewardProvider lastVideoRewardShown = VideoRewardProvider.UnityAds;
				for (int i = 0; i < videoRewardProviderOrder.Length; i++)
				{
					switch (videoRewardProviderOrder[i])
					{
						case VideoRewardProvider.UnityAds:
						{
							if (unityAdsProvider.CheckReady() && videosLimitActual_UnityAds < videosLimitPerSession)
							{
								// The counter rises before the show call, so the video counts
								// toward the cap whatever happens afterwards. Example: with the
								// default limit of 4, the fifth request in a session skips Unity
								// Ads.
								videosLimitActual_UnityAds++;
								VideoRewardStatus = VideoRewardResult.Showing;
								unityAdsProvider.ShowVideoReward();
								lastVideoRewardShown = VideoRewardProvider.UnityAds;
								showed = true;
							}
							break;
						}
						case VideoRewardProvider.AppLovin:
						{
							if (appLovinProvider.CheckVideoRewardReady() && videosLimitActual_AppLovin < videosLimitPerSession)
							{
								videosLimitActual_AppLovin++;
								VideoRewardStatus = VideoRewardResult.Showing;
								appLovinProvider.ShowVideoReward();
								lastVideoRewardShown = VideoRewardProvider.AppLovin;
								showed = true;
							}
							break;
						}
						case VideoRewardProvider.AdColony:
						{
							if (adColonyProvider.CheckReady() && videosLimitActual_AdColony < videosLimitPerSession)
							{
								videosLimitActual_AdColony++;
								VideoRewardStatus = VideoRewardResult.Showing;
								adColonyProvider.ShowVideoReward();
								lastVideoRewardShown = VideoRewardProvider.AdColony;
								showed = true;
							}
							break;
						}
					}
					if (showed) 
					{
						break;
					}
				}
				if (showed)
				{
					// Cascade
					NextVideoRewardProvider(lastVideoRewardShown);
				}
				else
				{
					// Failed is set here and when the system is disabled, so callers reading
					// VideoRewardStatus see a result without any provider callback.
					VideoRewardStatus = VideoRewardResult.Failed;
					PribevoEngine.PostDebug("There was no Video Reward available to show");
				}
			}
			else
			{
				PribevoEngine.PostDebug("Trying to SHOW VIDEO REWARD but there is already video ad playing...");
			}
		}
		else
		{
			VideoRewardStatus = VideoRewardResult.Failed;
			PribevoEngine.PostDebug("Trying to SHOW VIDEO REWARD even if Video Reward System disabled, check PribevoEngine configuration...");
		}
	}


	public void QuitApp()
	{
		if (showInterstitialOnExit)
		{
			if (initInterstitialSystem)
			{
				// IsQuitting is set before the show so that ShowInterstitial skips Unity Ads and
				// AdColony and, if nothing shows, quits by itself.
				IsQuitting = true;
				ShowInterstitial(AnalyticsAdPosition.Exit);
			}
			else
			{
				PribevoEngine.PostDebug("Trying to show Interstitial before quit but Interstitial system disabled");
				
				Application.Quit();
			}
		}
		else
		{
			PribevoEngine.PostDebug("Show Interstitial on exit is disabled");

			Application.Quit();
		}
	}

	#endregion




	// We "precalculate" which InterstitialProviders are actually enabled, for efficiency
	private void CheckInterstitialProvidersAvailable()
	{
		// Every flag is cleared first, so a provider removed from the order is disabled.
		// Duplicates in the order just set the same flag again.
		isInterstitialAdmobEnable = false;
		isInterstitialHeyzapEnable = false;
		isInterstitialStartAppEnable = false;
		isInterstitialUnityAdsEnable = false;
		isInterstitialMobileCoreEnable = false;
		isInterstitialFbAudienceNetworkEnable = false;
		isInterstitialAdColonyEnable = false;
		isInterstitialAppLovinEnable = false;

		for (int i = 0; i < interstitialProviderOrder.Length; i++)
		{
			switch (interstitialProviderOrder[i])
			{
				case InterstitialProvider.Admob:
				{
					isInterstitialAdmobEnable = true;
					break;
				}
				case InterstitialProvider.Heyzap:
				{
					isInterstitialHeyzapEnable = true;
					break;
				}
				case InterstitialProvider.StartApp:
				{
					isInterstitialStartAppEnable = true;
					break;
				}
				case InterstitialProvider.UnityAds:
				{
					isInterstitialUnityAdsEnable = true;
					break;
				}
				case InterstitialProvider.MobileCore:
				{
					isInterstitialMobileCoreEnable = true;
					break;
				}
				case InterstitialProvider.FbAudienceNetwork:
				{
					isInterstitialFbAudienceNetworkEnable = true;
					break;
				}
				case InterstitialProvider.AdColony:
				{
					isInterstitialAdColonyEnable = true;
					break;
				}
				case InterstitialProvider.AppLovin:
				{
					isInterstitialAppLovinEnable = true;
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Same derivation as the interstitial flags, for the video order.
	/// </summary>
	private void CheckVideoRewardProvidersAvailable()
	{
		isVideoRewardUnityAdsEnable = false;
		isVideoRewardAppLovinEnable = false;
		isVideoRewardAdColonyEnable = false;
		
		for (int i = 0; i < videoRewardProviderOrder.Length; i++)
		{
			switch (videoRewardProviderOrder[i])
			{
				case VideoRewardProvider.UnityAds:
				{
					isVideoRewardUnityAdsEnable = true;
					break;
				}
				case VideoRewardProvider.AppLovin:
				{
					isVideoRewardAppLovinEnable = true;
					break;
				}
				case VideoRewardProvider.AdColony:
				{
					isVideoRewardAdColonyEnable = true;
					break;
				}
			}
		}
	}
	

	private void InitializeBannerProvider()
	{
		PribevoEngine.PostDebug("Initializing banner provider");
		switch (bannerProviderSelected)
		{
			case BannerProvider.Admob:
			{
				// InitializeInterstitialProviders later calls Initialize on this same object if
				// Admob is also in the interstitial order.
				admobProvider = new AdmobProvider();
				admobProvider.InitializeBanner(bannerAdmobID);
			}
			break;
			case BannerProvider.FbAudienceNetwork:
			{
				facebookProvider = new FacebookProvider();
				facebookProvider.InitializeBanner(bannerFacebookID, gameObject);
			}
			break;
		}
	}


	private void InitializeInterstitialProviders()
	{
		PribevoEngine.PostDebug("Initializing interstitial providers");
		if (isInterstitialAdmobEnable)
		{
			// Reuses the object the banner setup may have created, instead of replacing it.
			if (admobProvider==null)
			{
				admobProvider = new AdmobProvider();
			}
			admobProvider.Initialize(interstitialAdmobID, pribevoEngineAnalytics);
		}
		if (isInterstitialHeyzapEnable)
		{
			heyzapProvider = new HeyzapProvider();
			heyzapProvider.Initialize(interstitialHeyzapID, pribevoEngineAnalytics);
		}
		if (isInterstitialStartAppEnable)
		{
			startAppProvider = new StartAppProvider();
			startAppProvider.Initialize(pribevoEngineAnalytics);
		}
		if (isInterstitialUnityAdsEnable)
		{
			unityAdsProvider = new UnityAdsProvider();
			unityAdsProvider.Initialize(interstitialUnityAdsID, pribevoEngineAnalytics);
		}
		if (isInterstitialMobileCoreEnable)
		{
			// MobileCoreProvider is expected on this GameObject. It stays because its Start keeps
			// the component when this same flag is set.
			mobileCoreProvider = gameObject.GetComponent<MobileCoreProvider>();
			mobileCoreProvider.Initialize(interstitialMobileCoreID, gameObject, pribevoEngineAnalytics);
		}
		if (isInterstitialFbAudienceNetworkEnable)
		{
			if (facebookProvider == null)
			{
				facebookProvider = new FacebookProvider();
			}
			
			facebookProvider.Initialize(interstitialFacebookID, gameObject, pribevoEngineAnalytics);
		}
		if (isInterstitialAdColonyEnable)
		{
			adColonyProvider = new AdColonyProvider();
			adColonyProvider.Initialize(interstitialAdColonyID, interstitialAdColonyZoneID, pribevoEngineAnalytics);
		}
		if (isInterstitialAppLovinEnable)
		{
			appLovinProvider = new AppLovinProvider();
			appLovinProvider.InitializeInterstitial();
		}
		// Update runs the interstitial logic only after this is set.
		interstitialsInitialized = true;
	}
	
	
	private void InitializeVideoRewardsProviders()
	{
		PribevoEngine.PostDebug("Initializing video reward providers");
		// Skipped when the interstitial setup already built Unity Ads, so one object serves both.
		// The video path uses the interstitial Unity Ads ID.
		if (!isInterstitialUnityAdsEnable)
		{
			if (isVideoRewardUnityAdsEnable)
			{
				unityAdsProvider = new UnityAdsProvider();
				unityAdsProvider.Initialize(interstitialUnityAdsID, pribevoEngineAnalytics);
			}
		}
		if (isVideoRewardAppLovinEnable)
		{
			// AppLovin keeps one object whether interstitials, videos or both are enabled.
			if (appLovinProvider == null)
			{
				appLovinProvider = new AppLovinProvider();
			}
			appLovinProvider.InitializeVideoReward();
		}
		// AdColony follows the Unity Ads rule, sharing the interstitial object and IDs.
		if (!isInterstitialAdColonyEnable)
		{
			if (isVideoRewardAdColonyEnable)
			{
				adColonyProvider = new AdColonyProvider();
				adColonyProvider.Initialize(interstitialAdColonyID, interstitialAdColonyZoneID, pribevoEngineAnalytics);
			}
		}
		videoRewardsInitialized = true;
	}


	#region Cascade

	private void NextInterstitialProvider(InterstitialProvider _providerShown)
	{
		// Trace: with order [Admob, Heyzap, UnityAds, MobileCore] and Heyzap shown, index 1
		// matches and sets findedPosition. UnityAds and MobileCore each move up one slot, and the
		// last slot then gets Heyzap, giving [Admob, UnityAds, MobileCore, Heyzap].
		bool findedPosition = false;

		PribevoEngine.PostDebug("-----.-----");
		PribevoEngine.PostDebug("OLD CASCADE:");
		for (int i = 0; i < interstitialProviderOrder.Length; i++)
		{
			PribevoEngine.PostDebug(interstitialProviderOrder[i].ToString());
			if (interstitialProviderOrder[i]==_providerShown)
			{
				findedPosition = true;
			}
			else
			{
				if (findedPosition)
				{
					interstitialProviderOrder[i-1] = interstitialProviderOrder[i];
				}
			}
		}

		interstitialProviderOrder[interstitialProviderOrder.Length-1] = _providerShown;

		PribevoEngine.PostDebug("NEW CASCADE:");
		for (int i = 0; i < interstitialProviderOrder.Length; i++)
		{
			PribevoEngine.PostDebug(interstitialProviderOrder[i].ToString());
		}
		PribevoEngine.PostDebug("-----.-----");

		// Saving after every show keeps the rotation across sessions.
		SavePrefs();
	}


	private void NextVideoRewardProvider(VideoRewardProvider _providerShown)
	{
		// Same move-to-back rotation for the video order. With [UnityAds, AdColony] and UnityAds
		// shown, the result is [AdColony, UnityAds].
		bool findedPosition = false;
		
		PribevoEngine.PostDebug("-----.-----");
		PribevoEngine.PostDebug("OLD CASCADE:");
		for (int i = 0; i < videoRewardProviderOrder.Length; i++)
		{
			PribevoEngine.PostDebug(videoRewardProviderOrder[i].ToString());
			if (videoRewardProviderOrder[i]==_providerShown)
			{
				findedPosition = true;
			}
			else
			{
				if (findedPosition)
				{
					videoRewardProviderOrder[i-1] = videoRewardProviderOrder[i];
				}
			}
		}
		
		videoRewardProviderOrder[videoRewardProviderOrder.Length-1] = _providerShown;
		
		PribevoEngine.PostDebug("NEW CASCADE:");
		for (int i = 0; i < videoRewardProviderOrder.Length; i++)
		{
			PribevoEngine.PostDebug(videoRewardProviderOrder[i].ToString());
		}
		PribevoEngine.PostDebug("-----.-----");

		SavePrefs();
	}

	#endregion


	#region Available Check

	private void CheckInterstitialProvidersRoutine()
	{
		// Only enabled providers are polled, since the others may never have been created.
		if (isInterstitialAdmobEnable)
		{
			admobProvider.CheckRoutine();
		}
		if (isInterstitialHeyzapEnable)
		{
			heyzapProvider.CheckRoutine();
		}
		if (isInterstitialStartAppEnable)
		{
			startAppProvider.CheckRoutine();
		}
		if (isInterstitialUnityAdsEnable)
		{
			unityAdsProvider.CheckRoutine();
		}
		if (isInterstitialMobileCoreEnable)
		{
			mobileCoreProvider.CheckRoutine();
		}
		if (isInterstitialFbAudienceNetworkEnable)
		{
			facebookProvider.CheckRoutine();
		}
		if (isInterstitialAdColonyEnable)
		{
			adColonyProvider.CheckRoutine();
		}
		if (isInterstitialAppLovinEnable)
		{
			appLovinProvider.CheckRoutineInterstitial();
		}
	}


	private void CheckVideoRewardProvidersRoutine()
	{
		// Unity Ads or AdColony enabled for both systems get polled by both routines, each on its
		// own timer.
		if (isVideoRewardUnityAdsEnable)
		{
			unityAdsProvider.CheckRoutine();
		}
		if (isVideoRewardAppLovinEnable)
		{
			appLovinProvider.CheckRoutineVideoReward();
		}
		if (isVideoRewardAdColonyEnable)
		{
			adColonyProvider.CheckRoutine();
		}
	}
	#endregion




	#region Prefs
	
	private void SavePrefs()
	{
		// The version is written when either system is on, but each order is written only for its
		// own system. Keys are index-based, so shrinking an array leaves higher keys in place.
		if (initInterstitialSystem || initVideoRewardSystem)
		{
			PlayerPrefs.SetInt("PribevoEngine_ProviderVersion",versionNumber);
			if (initInterstitialSystem)
			{
				for (int i = 0; i < interstitialProviderOrder.Length; i++)
				{
					PlayerPrefs.SetInt("PribevoEngine_ProviderOrder_"+i.ToString(),(int)interstitialProviderOrder[i]);
				}
			}
			if (initVideoRewardSystem)
			{
				for (int i = 0; i < videoRewardProviderOrder.Length; i++)
				{
					PlayerPrefs.SetInt("PribevoEngine_ProviderVideoOrder_"+i.ToString(),(int)videoRewardProviderOrder[i]);
				}
			}
			PlayerPrefs.Save();
		}
	}
	
	
	private void LoadPrefs()
	{
		// A missing version reads as 0. Example: with versionNumber 3 and a stored 2, the saved
		// order is ignored and SavePrefs writes the inspector order with version 3.
		int savedVersion = PlayerPrefs.GetInt("PribevoEngine_ProviderVersion",0);

		if (savedVersion  >= versionNumber)
		{
			if (initInterstitialSystem)
			{
				// Only key 0 is checked. Each later index falls back to the current inspector
				// entry if its key is absent, for example when the array has grown.
				if (PlayerPrefs.HasKey("PribevoEngine_ProviderOrder_0"))
				{
					for (int i = 0; i < interstitialProviderOrder.Length; i++)
					{
						int savedOrder = PlayerPrefs.GetInt("PribevoEngine_ProviderOrder_"+i.ToString(), (int)interstitialProviderOrder[i]);
						
						// The cases are the integers SavePrefs writes through the enum cast. A value
						// outside 0..7 leaves the inspector entry in place.
						switch (savedOrder)
						{
							case (int)InterstitialProvider.Admob:
							{
								interstitialProviderOrder[i] = InterstitialProvider.Admob;
								break;
							}
							case (int)InterstitialProvider.Heyzap:
							{
								interstitialProviderOrder[i] = InterstitialProvider.Heyzap;
								break;
							}
							case (int)InterstitialProvider.StartApp:
							{
								interstitialProviderOrder[i] = InterstitialProvider.StartApp;
								break;
							}
							case (int)InterstitialProvider.UnityAds:
							{
								interstitialProviderOrder[i] = InterstitialProvider.UnityAds;
								break;
							}
							case (int)InterstitialProvider.MobileCore:
							{
								interstitialProviderOrder[i] = InterstitialProvider.MobileCore;
								break;
							}
							case (int)InterstitialProvider.FbAudienceNetwork:
							{
								interstitialProviderOrder[i] = InterstitialProvider.FbAudienceNetwork;
								break;
							}
							case (int)InterstitialProvider.AdColony:
							{
								interstitialProviderOrder[i] = InterstitialProvider.AdColony;
								break;
							}
							case (int)InterstitialProvider.AppLovin:
							{
								interstitialProviderOrder[i] = InterstitialProvider.AppLovin;
								break;
							}
						}
					}
				}
			}
			
			if (initVideoRewardSystem)
			{
				if (PlayerPrefs.HasKey("PribevoEngine_ProviderVideoOrder_0"))
				{
					for (int i = 0; i < videoRewardProviderOrder.Length; i++)
					{
						int savedOrder = PlayerPrefs.GetInt("PribevoEngine_ProviderVideoOrder_"+i.ToString(), (int)videoRewardProviderOrder[i]);
						
						// Values outside the video enum leave the inspector entry in place.
						switch (savedOrder)
						{
							case (int)VideoRewardProvider.UnityAds:
							{
								videoRewardProviderOrder[i] = VideoRewardProvider.UnityAds;
								break;
							}
							case (int)VideoRewardProvider.AppLovin:
							{
								videoRewardProviderOrder[i] = VideoRewardProvider.AppLovin;
								break;
							}
							case (int)VideoRewardProvider.AdColony:
							{
								videoRewardProviderOrder[i] = VideoRewardProvider.AdColony;
								break;
							}
						}
					}
				}
			}
		}
		else
		{
			SavePrefs();
		}
	}


	#endregion
}
