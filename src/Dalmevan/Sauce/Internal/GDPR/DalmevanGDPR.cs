using UnityEngine;

namespace Dalmevan.Sauce.Internal.GDPR
{
    /// <summary>
    /// The player's stored GDPR answers (1 in PlayerPrefs is yes); no stored answer is no.
    /// </summary>
    public static class DalmevanGDPR
    {
        private const string kGdprApplicable = "DalmevanGDPR_Applicable";
        private const string kAdsConsent = "DalmevanGDPR_AdsConsent";

        public static bool IsGdprApplicable()
        {
            return PlayerPrefs.GetInt(kGdprApplicable, 0) == 1;
        }

        public static bool HasAdsConsent()
        {
            return PlayerPrefs.GetInt(kAdsConsent, 0) == 1;
        }

        public static string GetIDFA()
        {
            return SystemInfo.deviceUniqueIdentifier;
        }
    }
}
