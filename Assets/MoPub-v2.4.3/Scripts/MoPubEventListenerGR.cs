/*
 * Keeps a static flag saying whether a fullscreen interstitial ad has loaded, by subscribing to
 * the Android ad manager's events while this component is enabled. An interstitial load sets the
 * flag and a load failure clears it, while the banner load and failure handlers do nothing.
 * OnDisable removes exactly the handlers OnEnable adds, so disabling and re-enabling never stacks
 * duplicate subscriptions.
 */
using UnityEngine;

public class MoPubEventListenerGR : MonoBehaviour
{
    public static bool haveFullscreenAd = false;

    void OnEnable()
    {
        // Listen to all impression-related events
        MoPubAndroidManager.onAdFailedEvent += adViewDidFailToLoadAdEvent;
        MoPubAndroidManager.onAdLoadedEvent += adViewDidLoadAdEvent;

        // Listen to all interstitial-related events
        MoPubAndroidManager.onInterstitialLoadedEvent += interstitialDidLoadAdEvent;
        MoPubAndroidManager.onInterstitialFailedEvent += interstitialDidFailToLoadAdEvent;
    }


    void OnDisable()
    {
        // Remove all event handlers
        MoPubAndroidManager.onAdFailedEvent -= adViewDidFailToLoadAdEvent;
        MoPubAndroidManager.onAdLoadedEvent -= adViewDidLoadAdEvent;

        MoPubAndroidManager.onInterstitialLoadedEvent -= interstitialDidLoadAdEvent;
        MoPubAndroidManager.onInterstitialFailedEvent -= interstitialDidFailToLoadAdEvent;
    }

    void adViewDidFailToLoadAdEvent()
    {
    }

    void adViewDidLoadAdEvent()
    {
    }

    void interstitialDidLoadAdEvent()
    {
        haveFullscreenAd = true;
    }

    void interstitialDidFailToLoadAdEvent()
    {
        haveFullscreenAd = false;
    }
}
