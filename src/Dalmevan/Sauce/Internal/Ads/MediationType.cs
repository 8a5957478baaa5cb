/*
 * Enums for the ad mediation in use and the three ad formats.
 */
namespace Dalmevan.Sauce.Internal.Ads
{
    public enum MediationType
    {
        Unknown,
        Mopub
    }

    public enum AdUnitType
    {
        Banner,
        Interstitial,
        RewardedVideo
    }
}
