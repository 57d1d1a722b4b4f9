// Stand-in for the MoPub Android SDK's manager: the object that reports the ad server's answers as events.
using System;
using UnityEngine;

public class MoPubAndroidManager : MonoBehaviour
{
	public static event Action onAdLoadedEvent;
	public static event Action onAdFailedEvent;
	public static event Action onInterstitialLoadedEvent;
	public static event Action onInterstitialFailedEvent;

	void Update()
	{
		if (MoPubAndroid.interstitialRequested)
		{
			MoPubAndroid.interstitialRequested = false;
			Debug.Log("MoPub interstitial loaded");
			if (onInterstitialLoadedEvent != null)
				onInterstitialLoadedEvent();
		}
	}
}
