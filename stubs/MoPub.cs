// Stand-in for the MoPub ads SDK for Unity (an ad mediation service; not rebuilt). The network
// always answers at once and always fills: InitializeSdk reports ready, a requested ad loads, a
// created banner loads and displays, a shown interstitial closes, a shown rewarded video grants
// its reward and closes. Events are raised synchronously, inside the call that causes them. They
// are plain delegate fields, so a host can also raise what the network would (a failed load, an
// expiry, a click).
using System;
using System.Collections.Generic;
using UnityEngine;

public class MoPubBase
{
    public enum LogLevel
    {
        MPLogLevelDebug
    }

    public enum AdPosition
    {
        BottomCenter
    }

    public class SdkConfiguration
    {
        public string AdUnitId;
        public LogLevel LogLevel;
        public MediatedNetwork[] MediatedNetworks;
    }

    public class MediatedNetwork
    {
        public Dictionary<string, object> NetworkConfiguration;
        public Dictionary<string, object> MediationSettings;
    }

    public static class SupportedNetwork
    {
        public class AdMob : MediatedNetwork { }
        public class Tapjoy : MediatedNetwork { }
        public class AppLovin : MediatedNetwork { }
        public class AdColony : MediatedNetwork { }
        public class Chartboost : MediatedNetwork { }
        public class Facebook : MediatedNetwork { }
        public class IronSource : MediatedNetwork { }
        public class OnebyAOL : MediatedNetwork { }
        public class Unity : MediatedNetwork { }
        public class Vungle : MediatedNetwork { }
    }
}

public class MoPubAndroid : MoPubBase
{
    private const float BannerHeight = 50f;

    public static void InitializeSdk(SdkConfiguration sdkConfiguration)
    {
        Debug.Log("MoPub: SDK initialized with ad unit " + sdkConfiguration.AdUnitId);
        MoPubManager.OnSdkInitializedEvent?.Invoke(sdkConfiguration.AdUnitId);
    }

    public static void LoadBannerPluginsForAdUnits(string[] adUnitIds)
    {
        Debug.Log("MoPub: banner plugins loaded for " + string.Join(", ", adUnitIds));
    }

    public static void LoadInterstitialPluginsForAdUnits(string[] adUnitIds)
    {
        Debug.Log("MoPub: interstitial plugins loaded for " + string.Join(", ", adUnitIds));
    }

    public static void LoadRewardedVideoPluginsForAdUnits(string[] adUnitIds)
    {
        Debug.Log("MoPub: rewarded video plugins loaded for " + string.Join(", ", adUnitIds));
    }

    public static void CreateBanner(string adUnitId, AdPosition position)
    {
        MoPubManager.OnAdLoadedEvent?.Invoke(adUnitId, BannerHeight);
    }

    public static void DestroyBanner(string adUnitId)
    {
    }

    public static void RequestInterstitialAd(string adUnitId)
    {
        MoPubManager.OnInterstitialLoadedEvent?.Invoke(adUnitId);
    }

    public static void ShowInterstitialAd(string adUnitId)
    {
        MoPubManager.OnInterstitialDismissedEvent?.Invoke(adUnitId);
    }

    public static void RequestRewardedVideo(string adUnitId)
    {
        MoPubManager.OnRewardedVideoLoadedEvent?.Invoke(adUnitId);
    }

    public static void ShowRewardedVideo(string adUnitId)
    {
        MoPubManager.OnRewardedVideoReceivedRewardEvent?.Invoke(adUnitId, "", 1f);
        MoPubManager.OnRewardedVideoClosedEvent?.Invoke(adUnitId);
    }

    /// <summary>
    /// The consent to collect personal information, as the app last gave it.
    /// </summary>
    public static bool CanCollectPersonalInfo { get; private set; }

    public static class PartnerApi
    {
        public static void GrantConsent()
        {
            CanCollectPersonalInfo = true;
        }

        public static void RevokeConsent()
        {
            CanCollectPersonalInfo = false;
        }
    }
}

public static class MoPubManager
{
    public static Action<string> OnSdkInitializedEvent;

    public static Action<string, float> OnAdLoadedEvent;

    public static Action<string> OnInterstitialLoadedEvent;
    public static Action<string, string> OnInterstitialFailedEvent;
    public static Action<string> OnInterstitialClickedEvent;
    public static Action<string> OnInterstitialDismissedEvent;
    public static Action<string> OnInterstitialExpiredEvent;

    public static Action<string> OnRewardedVideoLoadedEvent;
    public static Action<string, string> OnRewardedVideoFailedEvent;
    public static Action<string> OnRewardedVideoExpiredEvent;
    public static Action<string, string> OnRewardedVideoFailedToPlayEvent;
    public static Action<string, string, float> OnRewardedVideoReceivedRewardEvent;
    public static Action<string> OnRewardedVideoClosedEvent;
}
