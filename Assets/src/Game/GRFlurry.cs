/*
 * Forwards session start and event logging to FlurryAndroid, passing false for both extra start
 * flags.
 */
using UnityEngine;

public class GRFlurry {
    public static void startSession(string apiKey)
    {
        FlurryAndroid.onStartSession(apiKey, false, false);
    }

    public static void logEvent(string eventName)
    {
        FlurryAndroid.logEvent(eventName);
    }

}
