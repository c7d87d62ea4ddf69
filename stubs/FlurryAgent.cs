// Stand-in for the Flurry analytics SDK: sessions and events are only logged.
using UnityEngine;

public class FlurryAgent
{
	public static readonly FlurryAgent Instance = new FlurryAgent();

	public void onStartSession(string apiKey) => Debug.Log("Flurry.onStartSession " + apiKey);
	public void onEndSession() => Debug.Log("Flurry.onEndSession");
	public void logEvent(string eventId) => Debug.Log("Flurry.logEvent " + eventId);
}
