/*
 * Static entry point for ads on top of MoPub. Init stores the three ad unit ids and selects MoPub
 * mediation. InitializeMopub starts the SDK with a list of mediated networks. OnSdkInitialized
 * then applies GDPR consent, marks the SDK ready and runs RequestAds, which builds the banner,
 * interstitial and rewarded video objects one frame apart. Until that point SetAdUnit only stores
 * ids and ShowBanner only remembers the request. Interstitial and rewarded show calls invoke the
 * caller's callback either at once when nothing is shown or later through the ad's OnComplete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Dalmevan.Sauce.Internal.Analytics;
using UnityEngine;
using Dalmevan.Sauce.Internal.Ads.MopubMediation;
using Dalmevan.Sauce.Internal.GDPR;
using Dalmevan.Sauce.Internal.IAP;

namespace Dalmevan.Sauce.Internal.Ads
{
    static class DalmevanAds
	{
        private const string TAG = "DalmevanAds";

        private static BannerAd _bannerAd;
        private static InterstitialAd _interstitialAd;
        private static RewardedVideoAd _rewardedVideoAd;
        /// <summary>
        /// Init creates this only when none exists, so conditions passed earlier to
        /// SetInterstitialAdsDisplayConditions survive Init; rewarded video displays are reported
        /// to it as well.
        /// </summary>
        private static InterstitialAdDisplayConditions _interstitialAdDisplayConditions;

        /// <summary>
        /// Set by OnSdkInitialized; until then SetAdUnit only stores ids, and ShowBanner and
        /// HideBanner work on _bannerShouldShow and _bannerCallback instead of a banner object.
        /// </summary>
        private static bool _isSdkInitialized;
        private static bool _bannerShown;
        /// <summary>
        /// Pending banner request made before SDK init; RequestAds replays it once with
        /// _bannerCallback and then clears both.
        /// </summary>
        private static bool _bannerShouldShow;
        private static Action<float> _bannerCallback;

        private static string _bannerAdUnit;
        private static string _interstitialAdUnit;
        private static string _rewardedVideoAdUnit;

        /// <summary>
        /// PlayerPrefs key holding the mediation type picked on first launch by
        /// GetCurrentMediation.
        /// </summary>
        private const string kMediationType = "DalmevanAds_MediationType";
        private static MediationType _currentMediationType;

        /// <summary>
        /// Needs Init to have run first, because the SDK is given the first non-empty id in the
        /// order banner, interstitial, rewarded. For example, with the banner id empty and the
        /// interstitial id set, the interstitial id is used. The OnSdkInitialized handler is
        /// attached before InitializeSdk is called.
        /// </summary>
        public static void InitializeMopub(DalmevanSettings settings)
        {
	        var adUnit = _bannerAdUnit;

	        if (string.IsNullOrEmpty(adUnit))
	        {
		        adUnit = _interstitialAdUnit;
	        }

	        if (string.IsNullOrEmpty(adUnit))
	        {
		        adUnit = _rewardedVideoAdUnit;
	        }

	        DalmevanLog.Log(TAG, "Initializing Mopub with adUnit: " + adUnit);

            MoPubManager.OnSdkInitializedEvent += OnSdkInitialized;

            MoPubBase.SdkConfiguration sdkConfiguration = new MoPubBase.SdkConfiguration();

            sdkConfiguration.AdUnitId = adUnit;

            sdkConfiguration.LogLevel = MoPubBase.LogLevel.MPLogLevelDebug;

            sdkConfiguration.MediatedNetworks = new MoPubBase.MediatedNetwork[] {
	            new MoPubBase.SupportedNetwork.AdMob {
		            // The AdMob entry gets the Android app id; its npa setting is "1" only when
		            // GDPR applies and ad consent is missing, and "0" in every other case.
		            NetworkConfiguration = new Dictionary<string, object> {
			            { "appid", settings.AdMobAndroidAppId }
		            },
		            MediationSettings = new Dictionary<string, object>
		            {
						{"npa", DalmevanGDPR.IsGdprApplicable() && !DalmevanGDPR.HasAdsConsent() ? "1" : "0"}
		            }
	            },
	            new MoPubBase.SupportedNetwork.Tapjoy
	            {
		            NetworkConfiguration = new Dictionary<string, object> {
			            { "sdkKey", settings.TapjoyAndroidSdkKey }
		            },
	            },
	            new MoPubBase.SupportedNetwork.AppLovin(),
	            new MoPubBase.SupportedNetwork.AdColony(),
	            new MoPubBase.SupportedNetwork.Chartboost(),
	            new MoPubBase.SupportedNetwork.Facebook(),
	            new MoPubBase.SupportedNetwork.IronSource(),
	            new MoPubBase.SupportedNetwork.OnebyAOL(),
	            new MoPubBase.SupportedNetwork.Unity(),
	            new MoPubBase.SupportedNetwork.Vungle()
            };

            MoPubAndroid.InitializeSdk(sdkConfiguration);
        }

        /// <summary>
        /// Detaches itself first, so a repeated SDK event does not rerun setup through this
        /// handler. Consent is pushed to MoPub only when GDPR applies. _isSdkInitialized is set
        /// before RequestAds starts, so the SetAdUnit calls there take the initialized branch and
        /// build ad objects.
        /// </summary>
        private static void OnSdkInitialized(string adUnit)
	    {
	        MoPubManager.OnSdkInitializedEvent -= OnSdkInitialized;
	        DalmevanLog.Log(TAG, "Mopub Initialized");

            DalmevanLog.Log(TAG, string.Format("Granting consent to MoPub: applicable: {0} - consent: {1}", DalmevanGDPR.IsGdprApplicable(), DalmevanGDPR.HasAdsConsent()));
            if (DalmevanGDPR.IsGdprApplicable())
            {
                SetConsent(DalmevanGDPR.HasAdsConsent());
            }

            _isSdkInitialized = true;

            DalmevanSauceBehaviour.InvokeCoroutine(RequestAds());
	    }

	    /// <summary>
	    /// Waits 0.1 s, then sets each ad unit one frame apart in the order banner, interstitial,
	    /// rewarded video. Only afterwards does it replay a banner requested before init, since
	    /// ShowBanner needs _bannerAd to exist by then.
	    /// </summary>
	    private static IEnumerator RequestAds()
	    {
		    yield return new WaitForSeconds(.1f);
		    
		    SetAdUnit(AdUnitType.Banner, _bannerAdUnit);
		    yield return null;

		    SetAdUnit(AdUnitType.Interstitial, _interstitialAdUnit);
		    yield return null;

		    SetAdUnit(AdUnitType.RewardedVideo, _rewardedVideoAdUnit);
		    yield return null;

		    if (_bannerShouldShow)
		    {
			    DalmevanLog.Log(TAG, "Showing banner called before initialization ...");
			    ShowBanner(_bannerCallback);
			    _bannerShouldShow = false;
			    _bannerCallback = null;
		    }
	    }
        
        /// <summary>
        /// Must run before InitializeMopub, which reads these ids. Setting Mopub mediation here
        /// matters because the Update methods below create ad objects only for that mediation.
        /// </summary>
        public static void Init(AdUnits adUnits)
        {
	        DalmevanLog.Log(TAG, "Initializing Ads with: " + adUnits.BannerAdUnit + ", " + adUnits.InterstitialAdUnit + ", " + adUnits.RewardedVideoAdUnit);
	        _bannerAdUnit = adUnits.BannerAdUnit;
	        _interstitialAdUnit = adUnits.InterstitialAdUnit;
	        _rewardedVideoAdUnit = adUnits.RewardedVideoAdUnit;

	        if (_interstitialAdDisplayConditions == null)
	        {
		        _interstitialAdDisplayConditions = new InterstitialAdDisplayConditions();
	        }
			
            _currentMediationType = MediationType.Mopub;
        }

        /// <summary>
        /// After Init this returns Mopub directly. Only while the type is still Unknown does it
        /// read PlayerPrefs. On first launch a random 0 or 1 is stored; the stored int is then cast
        /// to MediationType, so later launches read the same value.
        /// </summary>
        public static MediationType GetCurrentMediation()
        {
            if (_currentMediationType == MediationType.Unknown)
            {
	            MediationType testMediationType;
	            if (!PlayerPrefs.HasKey(kMediationType))
	            {
		            DalmevanLog.Log(TAG, "DalmevanAds: First time app launch, selecting mediation...");
		            
		            int random = UnityEngine.Random.Range(0, 2);

		            PlayerPrefs.SetInt(kMediationType, random);
	            }

	            testMediationType = (MediationType)PlayerPrefs.GetInt(kMediationType, 0);

	            DalmevanLog.Log(TAG, "DalmevanAds: Current mediation: " + testMediationType);

                _currentMediationType = testMediationType;
            }

            return _currentMediationType;
        }
        
        /// <summary>
        /// Before init the id is only stored in the matching field for RequestAds to apply later;
        /// after init the matching ad object is destroyed and rebuilt. Premium users skip banner
        /// and interstitial in both branches, while rewarded video ids are always taken.
        /// </summary>
        internal static void SetAdUnit(AdUnitType adUnitType, string adUnit)
        {
	        if (_isSdkInitialized)
	        {
		        DalmevanLog.Log(TAG, string.Format("Mopub is initialized - Setting {0} adunit {1}", adUnitType.ToString(), adUnit));
				
				if (adUnitType == AdUnitType.Banner && !DalmevanPremium.IsPremium())
				{
					UpdateBannerAdUnit(adUnit);
				}
				else if (adUnitType == AdUnitType.Interstitial && !DalmevanPremium.IsPremium())
				{
					UpdateInterstitialAdUnit(adUnit);
				}
				else if (adUnitType == AdUnitType.RewardedVideo)
				{
					UpdateRewardedVideoAdUnit(adUnit);
				}
	        }
			else
			{
		        if (adUnitType == AdUnitType.Banner && !DalmevanPremium.IsPremium())
				{
					_bannerAdUnit = adUnit;
				}
				else if (adUnitType == AdUnitType.Interstitial && !DalmevanPremium.IsPremium())
				{
					_interstitialAdUnit = adUnit;
				}
				else if (adUnitType == AdUnitType.RewardedVideo)
				{
					_rewardedVideoAdUnit = adUnit;
				}

				DalmevanLog.Log(TAG, string.Format("Mopub is not initialized. Ignoring ad unit {0} {1}", adUnitType.ToString(), adUnit));
			}
        }

        /// <summary>
        /// Replaces the conditions object with a new one built from these values, which Init then
        /// keeps instead of creating a default.
        /// </summary>
        public static void SetInterstitialAdsDisplayConditions(int delayInSecondsBeforeFirstInterstitialAd, int delayInSecondsBetweenInterstitialAds, int maxGamesBetweenInterstitialAds)
        {
	        _interstitialAdDisplayConditions = new InterstitialAdDisplayConditions(delayInSecondsBeforeFirstInterstitialAd, delayInSecondsBetweenInterstitialAds, maxGamesBetweenInterstitialAds);
        }
        
		/// <summary>
		/// Returns fixed text until Init or SetInterstitialAdsDisplayConditions has created the
		/// conditions object.
		/// </summary>
		internal static string GetAdConditionsState()
		{
			if (_interstitialAdDisplayConditions == null)
			{
				return "Ads not initialized";
			}
			return _interstitialAdDisplayConditions.GetCurrentStateToString();
		}
		
		/**------------------
			BANNER AD
		------------------*/
				
		public static void ShowBanner(Action<float> onBannerDisplayed)
		{
			// Before init the request is only remembered, and a later call overwrites the stored
			// callback; RequestAds shows the banner once init completes.
			if (!_isSdkInitialized)
			{
				DalmevanLog.Log(TAG, "Banner will show after MoPub init");
				_bannerShouldShow = true;
				_bannerCallback = onBannerDisplayed;
				return;
			}
			
			// Checks run in this order: premium, subscription, missing banner object, already
			// shown. Each returns without showing and without calling the callback.
			if (DalmevanPremium.IsPremium())
			{
				DalmevanLog.Log(TAG, "User is premium, not displaying banner");
				return;
			}

			if (DalmevanIAP.IsSubscribed()) {
				DalmevanLog.Log(TAG, "User has an active subscription, ads disabled");
				return;
			}

			// _bannerAd is null when the banner id was empty, when the user was premium as ids
			// were set, or after DisableBannerAndInterstitial.
			if (_bannerAd == null)
			{
				DalmevanLog.Log(TAG, "No registered banner ad unit.");
				return;
			}
			
			if (_bannerShown)
			{
				DalmevanLog.Log(TAG, "Banner is already showing");
				return;
			}
			// Set before Show. The callback is added with += and removed when the banner hides.
			_bannerShown = true;

			if (onBannerDisplayed != null)
			{
				_bannerAd.OnAdShown += onBannerDisplayed;
			}

			DalmevanLog.Log(TAG, "Showing banner ...");
			_bannerAd.Show();
		}

		/// <summary>
		/// Before init this only cancels a pending ShowBanner request and its callback.
		/// </summary>
		public static void HideBanner()
		{
			if (!_isSdkInitialized)
			{
				DalmevanLog.Log(TAG, "Banner will no longer show after MoPub init");

                _bannerShouldShow = false;
                _bannerCallback = null;

                return;
            }

			if (_bannerAd == null)
			{
				DalmevanLog.Log(TAG, "No registered banner ad unit.");
				return;
			}
			
			if (!_bannerShown)
			{
				DalmevanLog.Log(TAG, "Banner is not displayed");
				return;
			}
			_bannerShown = false;
			// Drops every OnAdShown listener, so the next ShowBanner starts with only its own
			// callback.
			_bannerAd.OnAdShown = null;
			
			DalmevanLog.Log(TAG, "Hiding banner ...");
			_bannerAd.Hide();
		}

	    /// <summary>
	    /// Reports the local flag, so it stays false while a pre-init request is pending.
	    /// </summary>
	    public static bool IsBannerShowing()
	    {
		    return _bannerShown;
	    }

		/**------------------
			INTERSTITIAL AD
		------------------*/

		internal static bool IsInterstitialAvailable()
		{
			// Checks only that an ad exists and is loaded; premium, subscription and display
			// conditions are left to ShowInterstitial.
			return _interstitialAd != null && _interstitialAd.IsLoaded();
		}
		
        /// <summary>
        /// ignoreConditions skips only the display-condition check; premium, subscription, a
        /// missing ad and a not-loaded ad still block it. Every blocked path falls through to
        /// invoke onComplete at once, so callers continue the same way whether or not an ad played.
        /// </summary>
        public static void ShowInterstitial(Action onComplete, bool ignoreConditions = false)
		{
			if (DalmevanPremium.IsPremium())
			{
				DalmevanLog.Log(TAG, "User is premium, not displaying interstitial");
			}
			else if (DalmevanIAP.IsSubscribed())
			{
				DalmevanLog.Log(TAG, "User has an active subscription, ads disabled");
			}
			else if (_interstitialAd == null)
			{
				DalmevanLog.Log(TAG, "No registered interstitial ad unit.");
			}
			else if (!ignoreConditions && !_interstitialAdDisplayConditions.AreConditionsMet())
			{
				DalmevanLog.Log(TAG, "Interstitial ad display conditions not met.");
			}
			else if (!_interstitialAd.IsLoaded())
			{
				DalmevanLog.Log(TAG, "Interstitial ad is not loaded yet.");
			}
			else
			{
				DalmevanLog.Log(TAG, "Displaying an interstitial ad ...");
				// The conditions handler is added before the caller's, so it runs first when
				// OnComplete fires. InterstitialAd.Complete nulls OnComplete afterwards, so these
				// handlers do not pile up across shows.
				_interstitialAd.OnComplete += _interstitialAdDisplayConditions.InterstitialDisplayed;
				if(onComplete != null)
				{
					_interstitialAd.OnComplete += onComplete;
				}
	            DalmevanAnalytics.OnFsShown();

				_interstitialAd.Show();
				return;
			}
			
			onComplete?.Invoke();
		}
		

		/**------------------
			REWARDED VIDEO AD
		------------------*/

		
        public static bool IsRewardedVideoAvailable()
        {
	        return _rewardedVideoAd != null && _rewardedVideoAd.IsLoaded();
        }

        /// <summary>
        /// Unlike interstitials, this has no premium or subscription check. A missing or unloaded
        /// ad calls onComplete(false) at once; otherwise the result arrives through the ad's
        /// OnComplete.
        /// </summary>
        public static void ShowRewardedVideo(Action<bool> onComplete)
		{
			if (_rewardedVideoAd == null)
			{
				DalmevanLog.Log(TAG, "No registered rewarded video ad unit.");
			}
			else if (!_rewardedVideoAd.IsLoaded())
			{
				DalmevanLog.Log(TAG, "Rewarded video ad is not loaded yet.");
			}
			else
			{
				DalmevanLog.Log(TAG, "Displaying a rewarded video ad ...");
				// Rewarded video displays are also reported to the interstitial display
				// conditions.
				_rewardedVideoAd.OnComplete += _interstitialAdDisplayConditions.RewardedVideoDisplayed;
				if(onComplete != null)
				{
					_rewardedVideoAd.OnComplete += onComplete;
				}
                DalmevanAnalytics.OnRvShown();

				_rewardedVideoAd.Show();
				return;
			}
			
			onComplete?.Invoke(false);
		}
		
		/// <summary>
		/// Does nothing before Init or SetInterstitialAdsDisplayConditions, because of the
		/// null-conditional call.
		/// </summary>
		public static void OnGamePlayed()
        {
            _interstitialAdDisplayConditions?.GamePlayed();
		}

        /// <summary>
        /// The old banner is destroyed first and _bannerShown is reset, so the next ShowBanner is
        /// not rejected as already showing. An empty id leaves no banner, and a new one is created
        /// only under Mopub mediation.
        /// </summary>
        private static void UpdateBannerAdUnit(string adUnit)
        {
            if (_bannerAd != null)
			{
				_bannerAd.Destroy();
				_bannerAd = null;
				_bannerShown = false;
			}
			if (string.IsNullOrEmpty(adUnit))
			{
				DalmevanLog.Log(TAG, "Banner ad unit is empty, no banners will be fetched or displayed.");
				return;
			}
			if (_currentMediationType == MediationType.Mopub)
			{
				_bannerAd = new MopubBanner(adUnit);
			}
        }

        /// <summary>
        /// Same pattern as the banner: destroy the old ad, then create a MopubInterstitial only for
        /// a non-empty id under Mopub mediation.
        /// </summary>
        private static void UpdateInterstitialAdUnit(string adUnit)
        {
            if (_interstitialAd != null)
			{
				_interstitialAd.Destroy();
				_interstitialAd = null;
			}
			if (string.IsNullOrEmpty(adUnit))
			{
				DalmevanLog.Log(TAG, "Interstitial ad unit is empty, no interstitial ad will be fetched or displayed.");
				return;
			}
			if (_currentMediationType == MediationType.Mopub)
			{
				_interstitialAd = new MopubInterstitial(adUnit, true);
			}
        }

        private static void UpdateRewardedVideoAdUnit(string adUnit)
        {
            if (_rewardedVideoAd != null)
			{
				_rewardedVideoAd.Destroy();
				_rewardedVideoAd = null;
			}
			if (string.IsNullOrEmpty(adUnit))
			{
				DalmevanLog.Log(TAG, "Rewarded video ad unit is empty, no rewarded video ad will be fetched or displayed.");
				return;
			}
			if (_currentMediationType == MediationType.Mopub)
			{
				_rewardedVideoAd = new MopubRewardedVideo(adUnit, true);
			}
        }

        /// <summary>
        /// Rewarded video is left in place; a later SetAdUnit call after init can still create new
        /// banner or interstitial objects.
        /// </summary>
        public static void DisableBannerAndInterstitial()
        {
            if (_bannerAd != null)
            {
                _bannerAd.Destroy();
                _bannerAd = null;
                _bannerShown = false;
            }
            if (_interstitialAd != null)
            {
                _interstitialAd.Destroy();
                _interstitialAd = null;
            }
        }

        /// <summary>
        /// Forwards the flag to MoPub's partner API; OnSdkInitialized calls this only when GDPR
        /// applies.
        /// </summary>
        public static void SetConsent(bool consent)
        {
            if (consent)
            {
                MoPubAndroid.PartnerApi.GrantConsent();
            }
            else
            {
                MoPubAndroid.PartnerApi.RevokeConsent();
            }
        }
    }
}
