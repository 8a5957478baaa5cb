/*
 * Holds the three ad unit identifiers as one serializable set, so they can be edited in the Unity
 * inspector or built in code. IsEmpty is true only when none of the three holds a value.
 */
using System;
using UnityEngine;

namespace Dalmevan.Sauce.Internal.Ads
{
    [Serializable]
    public class AdUnits
    {
        [Tooltip("Leave blank if you don't want banner ads in your game")]
        public string BannerAdUnit = "";
        [Tooltip("Leave blank if you don't want interstitial ads in your game")]
        public string InterstitialAdUnit = "";
        [Tooltip("Leave blank if you don't want rewarded video ads in your game")]
        public string RewardedVideoAdUnit = "";
        /// <summary>
        /// Sets each field to an empty string rather than null, so a default set reports IsEmpty as
        /// true.
        /// </summary>
        public AdUnits()
        {
            BannerAdUnit = "";
            InterstitialAdUnit = "";
            RewardedVideoAdUnit = "";
        }

        /// <summary>
        /// Stores the given values unchanged; a null counts as blank in IsEmpty.
        /// </summary>
        public AdUnits(string bannerAdUnit, string interstitialAdUnit, string rewardedVideoAdUnit)
        {
            BannerAdUnit = bannerAdUnit;
            InterstitialAdUnit = interstitialAdUnit;
            RewardedVideoAdUnit = rewardedVideoAdUnit;
        }

        public bool IsEmpty()
        {
            return String.IsNullOrEmpty(BannerAdUnit) && String.IsNullOrEmpty(InterstitialAdUnit) &&
                   String.IsNullOrEmpty(RewardedVideoAdUnit);
        }
    }
}
