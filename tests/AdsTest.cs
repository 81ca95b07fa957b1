using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The scripts keep static state (IsQuitting, VideoRewardStatus, the offer wall flags, PlayerPrefs,
// the plugins' stand-ins), so the tests run one at a time and each resets it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays Unity's part as the example does: one GameObject with the three components, the inspector's
/// values set by each test, then Awake and Start. The log is read back from the console.
/// </summary>
public abstract class AdsTest : IDisposable
{
	private readonly TextWriter console = Console.Out;
	private readonly StringWriter log = new StringWriter();
	protected GameObject adsObject;
	protected PribevoEngineAds ads;

	protected AdsTest()
	{
		PlayerPrefs.DeleteAll();
		PribevoEngineAds.IsQuitting = false;
		PribevoEngineAds.VideoRewardStatus = default(VideoRewardResult);
		MoreGamesRetriever.ClosedWithListEmpty = false;
		MoreGamesRetriever.ClosedWithError = false;
		Console.SetOut(log);
		ads = NewAds();
	}

	protected PribevoEngineAds NewAds()
	{
		adsObject = new GameObject();
		adsObject.AddComponent<PribevoEngineAnalytics>();
		PribevoEngineAds newAds = adsObject.AddComponent<PribevoEngineAds>();
		adsObject.AddComponent<MobileCoreProvider>();
		newAds.interstitialAdColonyID = "adcolony-app";
		newAds.interstitialAdColonyZoneID = "adcolony-zone";
		return newAds;
	}

	protected void Interstitials(params InterstitialProvider[] _order)
	{
		ads.initInterstitialSystem = true;
		ads.interstitialProviderOrder = _order;
	}

	protected void Videos(params VideoRewardProvider[] _order)
	{
		ads.initVideoRewardSystem = true;
		ads.videoRewardProviderOrder = _order;
	}

	protected void Launch()
	{
		adsObject.SendMessage("Awake");
		adsObject.SendMessage("Start");
	}

	protected string Log
	{
		get { return log.ToString().Replace("\r", ""); }
	}

	protected int Count(string _text)
	{
		return Regex.Matches(Log, Regex.Escape(_text)).Count;
	}

	protected bool Quit
	{
		get { return Log.Contains("APPLICATION - Quit"); }
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}
}
