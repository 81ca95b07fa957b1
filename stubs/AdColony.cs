// Stand-in for AdColony's Unity plugin, an ad service that can't be had here. There is no network:
// a configured zone always has a video, as AdColony fetches by itself. The device's side invokes
// OnVideoFinished when the viewer closes a video.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdColony
{
	public static Action<bool> OnVideoFinished;

	private static List<string> zoneIds = new List<string>();

	public static void Configure(string _appVersion, string _appId, string[] _zoneIds)
	{
		Debug.Log("AdColony plugin - configured app " + _appId + " (" + _appVersion + ")");
		zoneIds.AddRange(_zoneIds);
	}

	public static bool IsVideoAvailable(string _zoneId)
	{
		return zoneIds.Contains(_zoneId);
	}

	public static void ShowVideoAd(string _zoneId)
	{
		Debug.Log("AdColony plugin - showing video of zone " + _zoneId);
	}
}
