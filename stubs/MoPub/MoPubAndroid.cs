// Stand-in for the MoPub Android SDK's calls: a plain ad server that prints each call; a requested
// interstitial is loaded and reported by MoPubAndroidManager on its next frame.
using UnityEngine;

public enum MoPubAdPlacement
{
	TopLeft,
	TopCenter,
	TopRight,
	Centered,
	BottomLeft,
	BottomCenter,
	BottomRight
}

public class MoPubAndroid
{
	internal static bool interstitialRequested;

	public static void createBanner(string adUnitId, MoPubAdPlacement position)
	{
		Debug.Log("MoPub createBanner " + adUnitId + " " + position);
	}

	public static void hideBanner(bool shouldHide)
	{
		Debug.Log("MoPub hideBanner " + shouldHide);
	}

	public static void requestInterstitalAd(string adUnitId)
	{
		Debug.Log("MoPub requestInterstitalAd " + adUnitId);
		interstitialRequested = true;
	}

	public static void showInterstitalAd()
	{
		Debug.Log("MoPub showInterstitalAd");
	}
}
