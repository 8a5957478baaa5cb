using System;
using UnityEngine;
using Dalmevan.Sauce;
using Dalmevan.Sauce.Internal.Ads;
using Dalmevan.Sauce.Internal.Analytics;

/// <summary>
/// The SDK's entry point for game scripts.
/// </summary>
public static class DalmevanSauce
{
    private const string TAG = "DalmevanSauce";
    private const string kPlayerCohort = "DalmevanSauce_PlayerCohort";

    public static string GetPlayerCohort()
    {
        // Drawn once among the settings' cohorts and none (""), then kept so later launches
        // read the same answer. Without a started SDK there are no cohorts, so it is "".
        if (!PlayerPrefs.HasKey(kPlayerCohort))
        {
            DalmevanSettings settings = DalmevanSauceBehaviour.GetSettings();
            int count = settings != null ? settings.Cohorts.Count : 0;
            int random = UnityEngine.Random.Range(0, count + 1);
            string cohort = random < count ? settings.Cohorts[random] : "";

            PlayerPrefs.SetString(kPlayerCohort, cohort);
            DalmevanLog.Log(TAG, "First time app launch, player cohort: \"" + cohort + "\"");
        }

        return PlayerPrefs.GetString(kPlayerCohort, "");
    }

    public static bool IsRewardedVideoAvailable()
    {
        return DalmevanAds.IsRewardedVideoAvailable();
    }

    public static void ShowRewardedVideo(Action<bool> onComplete)
    {
        DalmevanAds.ShowRewardedVideo(onComplete);
    }

    public static void TrackCustomEvent(string eventName)
    {
        DalmevanAnalytics.TrackCustomEvent(eventName);
    }
}
