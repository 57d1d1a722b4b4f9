// Stand-in for the Flurry Android SDK: prints the session and each logged event.
using UnityEngine;

public class FlurryAndroid
{
	public static void onStartSession(string apiKey, bool enableCrashReporting, bool enableLogging)
	{
		Debug.Log("Flurry session " + apiKey);
	}

	public static void logEvent(string eventName)
	{
		Debug.Log("Flurry event " + eventName);
	}
}
