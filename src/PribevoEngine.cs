/*
 * Passes the ad code's debug messages unchanged to Unity's Debug.Log.
 */
using UnityEngine;

public class PribevoEngine {

	public static void PostDebug (string _message) {
		Debug.Log (_message);
	}
}
