/*
 * Passes ad unit ids to the MoPub Android plugin loaders and remembers every id already passed, so
 * each id reaches a loader at most once; a repeat only logs a warning.
 */
using System.Collections.Generic;

namespace Dalmevan.Sauce.Internal.Ads
{
    public static class MoPubWrapper
    {
        private const string TAG = "MoPubWrapper";
        /// <summary>
        /// One list serves all three ad types, so an id first loaded as a banner is then refused as
        /// an interstitial or rewarded video. Ids are never removed.
        /// </summary>
        private static List<string> _loadedAdUnits = new List<string>();

        public static void LoadBannerPluginsForAdUnits(string adUnit)
        {
            if (ContainsAdUnit(adUnit))
            {
                DalmevanLog.LogW(TAG, $"Ad unit for banner {adUnit} has already been loaded.");
                return;
            }

            MoPubAndroid.LoadBannerPluginsForAdUnits(new string[] { adUnit });
            _loadedAdUnits.Add(adUnit);
        }

        public static void LoadInterstitialPluginsForAdUnits(string adUnit)
        {
            if (ContainsAdUnit(adUnit))
            {
                DalmevanLog.LogW(TAG, $"Ad unit for interstitial {adUnit} has already been loaded.");
                return;
            }

            MoPubAndroid.LoadInterstitialPluginsForAdUnits(new string[] { adUnit });
            _loadedAdUnits.Add(adUnit);
        }

        public static void LoadRewardedVideoPluginsForAdUnits(string adUnit)
        {
            if (ContainsAdUnit(adUnit))
            {
                DalmevanLog.LogW(TAG, $"Ad unit for rewarded video {adUnit} has already been loaded.");
                return;
            }

            MoPubAndroid.LoadRewardedVideoPluginsForAdUnits(new string[] { adUnit });
            _loadedAdUnits.Add(adUnit);
        }

        private static bool ContainsAdUnit(string adUnit)
        {
            return _loadedAdUnits.Contains(adUnit);
        }
    }
}
