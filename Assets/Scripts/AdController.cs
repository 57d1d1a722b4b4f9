/*
 * Keeps one ad object alive across scene loads and wraps the MoPubAndroid banner and interstitial
 * calls in static methods. The first instance to wake creates the listener and manager objects and
 * a top-centre banner, and later copies destroy themselves. Interstitial readiness is read from
 * MoPubEventListenerGR.haveFullscreenAd, which both the request and display methods clear before
 * acting.
 */
using UnityEngine;

public class AdController : MonoBehaviour {
	private static AdController instance;
	public static bool isLandscape = true;
	 
	private void Awake(){
		// The test uses Unity's object truthiness, so a destroyed earlier instance also counts as
		// absent.
		if(!instance){
			instance = this;

			InitAds();

			DontDestroyOnLoad(this);
		} else {
			DestroyImmediate(gameObject);
		}
	}

	private static void InitAds(){
		GameObject eventListener = new GameObject("MoPubEventListenerGR");
		eventListener.AddComponent ("MoPubEventListenerGR");

		GameObject androidManager = new GameObject ("MoPubAndroidManager");
		androidManager.AddComponent ("MoPubAndroidManager");

		// Phones and tablets use different ad unit IDs, chosen by isTablet.
		if (isTablet ()) {
			MoPubAndroid.createBanner("YOUR_MOPUB_TABLET_BANNER_AD_UNIT_ID", MoPubAdPlacement.TopCenter);
		} else {
			MoPubAndroid.createBanner("YOUR_MOPUB_PHONE_BANNER_AD_UNIT_ID", MoPubAdPlacement.TopCenter);
		}
	}
	
	public static void ShowBannerAd() {
		// hideBanner takes a hide flag, so passing false shows the banner.
		MoPubAndroid.hideBanner(false);
	}

	public static void HideBannerAd() {
		MoPubAndroid.hideBanner(true);
	}
	
	public static bool IsFullScreenAdReady() {
		return MoPubEventListenerGR.haveFullscreenAd;
	}
	
	public static void DisplayFullScreenAd() {
		
		MoPubEventListenerGR.haveFullscreenAd = false;
		
		MoPubAndroid.showInterstitalAd();
	}
	
	public static void RequestFullScreenAd() {

		MoPubEventListenerGR.haveFullscreenAd = false;
		
		if (isTablet ()) {
			MoPubAndroid.requestInterstitalAd("YOUR_MOPUB_TABLET_INTERSTITIAL_AD_UNIT_ID");
		} else {
			MoPubAndroid.requestInterstitalAd("YOUR_MOPUB_PHONE_INTERSTITIAL_AD_UNIT_ID");
		}
	}
	
	private static bool isTablet(){

        // Diagonal size in inches from pixel size over dpi, e.g. 1280x800 at 160 dpi gives 8 by 5
        // inches, about 9.43, which counts as a tablet.
        float x = Screen.width / Screen.dpi;
        float y = Screen.height / Screen.dpi;
        float screenInches = Mathf.Sqrt(x * x + y * y);

		if(screenInches > 6.9f){
			return true;
		}
		
		return false;
	}
}
