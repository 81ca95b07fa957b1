/// <summary>
/// The offer wall sets these when it closes; PribevoEngineAds clears them when it shows the offer
/// wall interstitial.
/// </summary>
public class MoreGamesRetriever {
	public static bool ClosedWithListEmpty;
	public static bool ClosedWithError;
}
