using UnityEngine;

/// <summary>
/// Sits on the same GameObject as PribevoEngineAds. No analytics service is named, so each ad event
/// is posted to the log.
/// </summary>
public class PribevoEngineAnalytics : MonoBehaviour {

	public static void SendAdAnalytic (AnalyticsCategory _category, AnalyticsAdPosition _position, AnalyticsAdProvider _provider) {
		PribevoEngine.PostDebug ("ANALYTICS - " + _category + " / " + _position + " / " + _provider);
	}
}
