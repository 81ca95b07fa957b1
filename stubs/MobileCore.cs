// Stand-in for MobileCore's Unity plugin for Android (namespace UnityAndroid), an ad service that
// can't be had here. There is no network: a loaded ad unit is ready at once, and showing the
// interstitial uses it up until the next LoadAdUnit.
// The device sends raw events to the recipient GameObject's OnRawEvent. Their format is this
// stand-in's own, fields split by '|':
//   AD_UNIT_EVENT|<ad unit>|<event type>|<trigger>,<trigger>...  calls the ad-unit listener's OnAdUnitEvent
//   CONFIRMATION|<response>  calls OnConfirmation on the recipient's MobilecoreCallbackListener
// Any other first field is ignored.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityAndroid
{
	public interface MobilecoreOnAdUnitEventListener
	{
		void OnAdUnitEvent(string adUnit, string eventType, string[] triggers);
	}

	public interface MobilecoreCallbackListener
	{
		void OnConfirmation(string responseString);
	}

	public class MobilecoreAndroid
	{
		private GameObject recipient;
		private MobilecoreOnAdUnitEventListener adUnitEventListener;
		private Dictionary<string, string[]> loadedAdUnits = new Dictionary<string, string[]>();

		public MobilecoreAndroid(string _devHash, int _logLevel, GameObject _recipient, string[] _adUnits)
		{
			Debug.Log("MobileCore plugin - started for " + _devHash + " with " + string.Join(",", _adUnits));
			recipient = _recipient;
		}

		public void SetAdUnitEventListener(MobilecoreOnAdUnitEventListener _listener)
		{
			adUnitEventListener = _listener;
		}

		public void LoadAdUnit(string _adUnit, string[] _triggers)
		{
			Debug.Log("MobileCore plugin - loaded " + _adUnit);
			loadedAdUnits[_adUnit] = _triggers;
		}

		public bool IsReady(string _adUnit, string _trigger)
		{
			string[] triggers;
			return loadedAdUnits.TryGetValue(_adUnit, out triggers) && Array.IndexOf(triggers, _trigger) >= 0;
		}

		public void ShowInterstitial()
		{
			Debug.Log("MobileCore plugin - showing interstitial");
			loadedAdUnits.Clear();
		}

		public void ProcessRawEvent(string _rawEvent)
		{
			string[] fields = _rawEvent.Split('|');
			switch (fields[0])
			{
				case "AD_UNIT_EVENT":
					adUnitEventListener.OnAdUnitEvent(fields[1], fields[2], fields[3].Split(','));
					break;
				case "CONFIRMATION":
					recipient.GetComponent<MobilecoreCallbackListener>().OnConfirmation(fields[1]);
					break;
			}
		}
	}
}
