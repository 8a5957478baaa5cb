/*
 * Exercises the game's ad, analytics and purchase SDK through its public calls, plus a few private
 * static fields read or set by reflection. The tests cover start-up and the scene hand-off, ads
 * driven by the ad network's manager events, display conditions, mediation and cohort draws kept
 * in PlayerPrefs, consent, tracking URLs and plain HTTP requests. Time moves through EngineHost,
 * and tests with real network traffic pump frames in FramesUntil until a result arrives or a
 * wall-clock limit passes. CaptureLog redirects Console output into a StringWriter for log checks,
 * and Dispose restores the original writer after each test.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Dalmevan.Sauce;
using Dalmevan.Sauce.Internal;
using Dalmevan.Sauce.Internal.Ads;
using Dalmevan.Sauce.Internal.Analytics.Trackers;
using Dalmevan.Sauce.Internal.IAP;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using Xunit;

public class SdkTests : World, IDisposable
{
    /// <summary>
    /// PlayerPrefs key of the drawn cohort; writing it before Load simulates a choice stored by an
    /// earlier launch.
    /// </summary>
    const string CohortKey = "DalmevanSauce_PlayerCohort";
    /// <summary>
    /// Saved when the test object is built so Dispose can restore it after CaptureLog swaps it.
    /// </summary>
    readonly TextWriter _console = Console.Out;

    public void Dispose()
    {
        Console.SetOut(_console);
    }

    static StringWriter CaptureLog()
    {
        var log = new StringWriter();
        Console.SetOut(log);
        return log;
    }

    /// <summary>Runs frames while a real request is under way, at most 20 s of wall time (a lost DNS answer costs 5 s).</summary>
    static void FramesUntil(Func<bool> done)
    {
        var clock = Stopwatch.StartNew();
        while (!done() && clock.Elapsed.TotalSeconds < 20)
        {
            EngineHost.Frame();
            // The sleep gives the request's background work time to progress between frames
            // instead of spinning.
            Thread.Sleep(10);
        }
    }

    static object Private(Type type, string name)
    {
        // A name that matches no static non-public field makes GetField return null and this line
        // throw a NullReferenceException.
        return type.GetField(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
    }

    /// <summary>Seeds Random so that a new draw of Range(0, count) would not give index.</summary>
    static void SeedAwayFrom(int index, int count)
    {
        // Tries seeds 1, 2, … until one draws a different index, then re-seeds with that value so
        // the next real draw repeats it; e.g. with count 2 and index 1, the first seed whose
        // Range(0, 2) gives 0 is kept.
        int seed = 0;
        do
        {
            UnityEngine.Random.InitState(++seed);
        }
        while (UnityEngine.Random.Range(0, count) == index);
        UnityEngine.Random.InitState(seed);
    }

    [Fact]
    public void StartInitsTracksAppOpenSetsUnitsAfterInitAndRetriesWithGrowingDelay()
    {
        // The tracker session id exists right after Load, but no ad is ready yet.
        Load(0);
        Assert.NotNull(Private(typeof(DalmevanTrackers), "_sessionId"));
        Assert.False(DalmevanAds.IsInterstitialAvailable() || DalmevanAds.IsRewardedVideoAvailable());

        // Within 0.5 s the SDK moves to scene 1, leaves its behaviour object alive and reports
        // both ad types loaded.
        EngineHost.RunSeconds(0.5f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<DalmevanSauceBehaviour>());
        Assert.True(DalmevanAds.IsInterstitialAvailable() && DalmevanAds.IsRewardedVideoAvailable());

        // The network stops filling: each request only counts, and the load fails.
        int fetches = 0;
        MoPubManager.OnInterstitialLoadedEvent = adUnit => fetches++;
        MoPubManager.OnInterstitialFailedEvent("inter", "no fill");
        // After the first failure the retry lands between 0.9 and 1.1 s; after the second, between
        // 1.8 and 2.1 s, so the delay grows from about 1 s to about 2 s.
        EngineHost.RunSeconds(0.9f);
        Assert.Equal(0, fetches);
        EngineHost.RunSeconds(0.2f);
        Assert.Equal(1, fetches);

        MoPubManager.OnInterstitialFailedEvent("inter", "no fill");
        EngineHost.RunSeconds(1.8f);
        Assert.Equal(1, fetches);
        EngineHost.RunSeconds(0.3f);
        Assert.Equal(2, fetches);
    }

    [Fact]
    public void RewardedVideoRewardGivesTrueAndNotLoadedOrClosedGivesFalse()
    {
        var results = new List<bool>();
        Load(0);
        // With no video loaded yet the callback gets false at once, the first entry in results.
        DalmevanSauce.ShowRewardedVideo(results.Add);
        EngineHost.RunSeconds(0.5f);
        Assert.True(DalmevanSauce.IsRewardedVideoAvailable());
        // The loaded video is shown and rewarded (true), leaving none available, so the next call
        // gets false.
        DalmevanSauce.ShowRewardedVideo(results.Add);
        Assert.False(DalmevanSauce.IsRewardedVideoAvailable());
        DalmevanSauce.ShowRewardedVideo(results.Add);

        EngineHost.RunSeconds(1.5f);
        Assert.True(DalmevanSauce.IsRewardedVideoAvailable());
        // With the reward event cleared, the video reloaded after 1.5 s is shown but never
        // rewarded, so its result is false.
        MoPubManager.OnRewardedVideoReceivedRewardEvent = null;
        DalmevanSauce.ShowRewardedVideo(results.Add);

        Assert.Equal(new[] { false, true, false, false }, results);
    }

    [Fact]
    public void InterstitialShowsWhenConditionsAllowAndOnlyToUnpaidPlayers()
    {
        int shown = 0, completed = 0;
        Action show = () => DalmevanAds.ShowInterstitial(() => completed++);
        Action showAnyway = () => DalmevanAds.ShowInterstitial(() => completed++, true);
        Load(0);
        EngineHost.RunSeconds(0.5f);
        MoPubManager.OnInterstitialDismissedEvent += adUnit => shown++;
        // With these conditions, shows at 0 s and 2.5 s are refused and the one at 3.5 s goes
        // through; frames step by 0.5 s.
        DalmevanAds.SetInterstitialAdsDisplayConditions(3, 60, 3);

        show();
        EngineHost.RunSeconds(2.5f, 0.5f);
        show();
        Assert.Equal(0, shown);
        EngineHost.RunSeconds(1f, 0.5f);
        show();
        Assert.Equal(1, shown);

        EngineHost.RunSeconds(1.5f);
        show();
        Assert.Equal(1, shown);
        // Passing true gets past the display conditions, but the premium and subscription cases
        // below still block the show.
        showAnyway();
        Assert.Equal(2, shown);

        EngineHost.RunSeconds(1.5f);
        Assert.True(DalmevanAds.IsInterstitialAvailable());
        SetField(typeof(DalmevanPremium), "_premium", true);
        showAnyway();
        SetField(typeof(DalmevanPremium), "_premium", false);
        SetField(typeof(DalmevanIAP), "_subscribed", true);
        showAnyway();
        Assert.Equal(2, shown);
        // All seven calls invoke their callback, whether shown or not.
        Assert.Equal(7, completed);
    }

    [Fact]
    public void BannerQueuedBeforeInitShowsAfterAndBackgroundFollowsIt()
    {
        var background = new GameObject("BannerBackground");
        background.AddComponent<BannerBackground>();
        float height = 0;
        // Requested before Load, the banner is held until init: hidden with an inactive background
        // right after Load, showing at height 50 with the background active 0.5 s later.
        DalmevanAds.ShowBanner(h => height = h);
        Load(0);
        Assert.False(background.activeSelf || DalmevanAds.IsBannerShowing());

        EngineHost.RunSeconds(0.5f);
        Assert.True(DalmevanAds.IsBannerShowing());
        Assert.Equal(50f, height);
        Assert.True(background != null && background.activeSelf);

        DalmevanAds.HideBanner();
        Assert.False(DalmevanAds.IsBannerShowing() || background.activeSelf);
        // A null height callback is accepted when showing again.
        DalmevanAds.ShowBanner(null);
        Assert.True(DalmevanAds.IsBannerShowing() && background.activeSelf);
    }

    [Fact]
    public void MediationChoiceIsDrawnOnceAndKeptAcrossLaunches()
    {
        MediationType drawn = DalmevanAds.GetCurrentMediation();
        // The first call draws a mediation and stores it under DalmevanAds_MediationType.
        Assert.Equal((int)drawn, PlayerPrefs.GetInt("DalmevanAds_MediationType", -1));

        // Resetting the cached field and seeding Random away from the stored value proves the
        // second call reads PlayerPrefs instead of drawing again.
        SetField(typeof(DalmevanAds), "_currentMediationType", MediationType.Unknown);
        SeedAwayFrom((int)drawn, 2);
        Assert.Equal(drawn, DalmevanAds.GetCurrentMediation());
    }

    [Fact]
    public void ConditionsKeptByInitReplacedAndShownAsStateThenBannerAndInterstitialDisabled()
    {
        Assert.Equal("Ads not initialized", DalmevanAds.GetAdConditionsState());
        // Conditions set before Load are expected to survive init.
        DalmevanAds.SetInterstitialAdsDisplayConditions(0, 30, 3);
        Load(0);
        EngineHost.RunSeconds(0.5f);
        // After one show, two games give 2 / 3 with the conditions unmet, and a third game meets
        // them.
        DalmevanAds.ShowInterstitial(null);
        DalmevanAds.OnGamePlayed();
        DalmevanAds.OnGamePlayed();
        string state = DalmevanAds.GetAdConditionsState();
        Assert.StartsWith("Conditions met: False - Time since start: ", state);
        Assert.EndsWith("s / 30s - Games since last interstitial: 2 / 3", state);
        DalmevanAds.OnGamePlayed();
        Assert.StartsWith("Conditions met: True", DalmevanAds.GetAdConditionsState());

        // New conditions replace the old ones at once, and the games count reads 0 / 0.
        DalmevanAds.SetInterstitialAdsDisplayConditions(10, 0, 0);
        state = DalmevanAds.GetAdConditionsState();
        Assert.StartsWith("Conditions met: False", state);
        Assert.EndsWith("s / 0s - Games since last interstitial: 0 / 0", state);

        int banners = 0, completed = 0;
        MoPubManager.OnAdLoadedEvent += (adUnit, h) => banners++;
        EngineHost.RunSeconds(1.5f);
        Assert.True(DalmevanAds.IsInterstitialAvailable());
        // Disabling drops interstitial availability; a forced show still calls back once, the
        // banner never loads or shows, and rewarded video stays available.
        DalmevanAds.DisableBannerAndInterstitial();
        Assert.False(DalmevanAds.IsInterstitialAvailable());
        DalmevanAds.ShowInterstitial(() => completed++, true);
        DalmevanAds.ShowBanner(null);
        Assert.Equal(1, completed);
        Assert.False(DalmevanAds.IsBannerShowing());
        Assert.Equal(0, banners);
        Assert.True(DalmevanAds.IsRewardedVideoAvailable());
    }

    [Theory]
    [InlineData(1, 1, false, true)]
    [InlineData(1, 0, true, false)]
    [InlineData(0, 0, true, true)]
    public void ConsentFromStoredGdprAnswersIsGrantedRevokedOrLeft(int applicable, int consent, bool before, bool after)
    {
        PlayerPrefs.SetInt("DalmevanGDPR_Applicable", applicable);
        PlayerPrefs.SetInt("DalmevanGDPR_AdsConsent", consent);
        // Cases: applicable with consent grants; applicable without consent revokes a grant made
        // earlier; not applicable leaves the earlier grant in place.
        if (before)
        {
            MoPubAndroid.PartnerApi.GrantConsent();
        }
        Load(0);
        Assert.Equal(after, MoPubAndroid.CanCollectPersonalInfo);
    }

    [Fact]
    public void TrackerUrlCarriesParametersAndDataSourceAndAnUnansweredRequestIsLogged()
    {
        var log = CaptureLog();
        Load(0);
        bool succeeded = false, failed = false;
        // The empty-key parameter is expected to be left out, so the URL carries event_name=e&k=v
        // and then data_source.
        var data = new TrackersParams { event_name = "e", parameters = new Dictionary<string, string> { { "k", "v" }, { "", "skipped" } } };
        DalmevanTrackersAPI.Track(data, () => succeeded = true, () => failed = true);
        // Waits for this event's result and for the app_open request sent at start-up; both get no
        // answer and are logged as tracking errors.
        FramesUntil(() => (failed || succeeded) && log.ToString().Contains("?event_name=app_open"));

        Assert.True(failed && !succeeded);
        Assert.Contains("[DalmevanTrackersAPI] Error while tracking: https://tracking-service.example/?event_name=e&k=v&data_source=YOUR_DATA_SOURCE_TOKEN" + Environment.NewLine, log.ToString());
        Assert.Matches(@"(?m)\[DalmevanTrackersAPI\] Error while tracking: https://tracking-service\.example/\?event_name=app_open&bundle_id=com\.example\.volleysmash"
            + @"&voodoosauce_version=3\.5\.0&app_version=1\.0&session_id=[0-9a-f-]{36}&platform=android&idfa=no_consent_given&__localisation=true&data_source=YOUR_DATA_SOURCE_TOKEN\r?$", log.ToString());

        // An empty event name makes Track throw.
        data.event_name = "";
        Assert.Throws<Exception>(() => DalmevanTrackersAPI.Track(data, null, null));
    }

    [Fact]
    public void GetReportsSuccessOrHttpError()
    {
        // Binding port 0 lets the OS pick a free loopback port, which is released so HttpListener
        // can take it.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        using var server = new HttpListener();
        server.Prefixes.Add($"http://127.0.0.1:{port}/");
        server.Start();
        // Background server: /ok answers 200 with hello, any other path 404 with missing.
        Task.Run(() =>
        {
            while (server.IsListening)
            {
                HttpListenerContext context = server.GetContext();
                bool found = context.Request.Url.AbsolutePath == "/ok";
                byte[] body = Encoding.UTF8.GetBytes(found ? "hello" : "missing");
                context.Response.StatusCode = found ? 200 : 404;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        });
        Load(0);
        UnityWebRequest succeeded = null, failed = null;

        Requests.Get($"http://127.0.0.1:{port}/ok", null, r => succeeded = r, r => failed = r);
        FramesUntil(() => succeeded != null || failed != null);
        Assert.Equal("hello", succeeded?.downloadHandler.text);
        Assert.Null(failed);

        succeeded = null;
        Requests.Get($"http://127.0.0.1:{port}/missing", null, r => succeeded = r, r => failed = r);
        FramesUntil(() => succeeded != null || failed != null);
        Assert.Null(succeeded);
        // A 404 arrives through the failure callback as an HTTP error, not a network one.
        Assert.True(failed != null && failed.isHttpError && !failed.isNetworkError);
        Assert.Equal(404, failed.responseCode);
    }

    [Fact]
    public void MoPubWrapperLoadsEachUnitOnceAcrossAdTypes()
    {
        Load(0);
        EngineHost.RunSeconds(0.5f);
        var loaded = (List<string>)Private(typeof(MoPubWrapper), "_loadedAdUnits");
        // Start-up loads the three units in banner, interstitial, rewarded order.
        Assert.Equal(new[] { "banner", "inter", "rewarded" }, loaded);

        // Reusing already loaded unit ids for other ad types adds no loads, yet both types still
        // report available.
        DalmevanAds.SetAdUnit(AdUnitType.Interstitial, "banner");
        DalmevanAds.SetAdUnit(AdUnitType.RewardedVideo, "inter");
        Assert.Equal(3, loaded.Count);
        Assert.True(DalmevanAds.IsInterstitialAvailable() && DalmevanAds.IsRewardedVideoAvailable());
    }

    [Fact]
    public void AdUnitsAreEmptyOnlyWhenNoTypeIsSet()
    {
        // Null and empty both count as unset; one non-empty unit in any position makes the set
        // non-empty.
        Assert.True(new AdUnits().IsEmpty());
        Assert.True(new AdUnits(null, "", null).IsEmpty());
        Assert.False(new AdUnits("b", "", "").IsEmpty() || new AdUnits("", "i", "").IsEmpty() || new AdUnits(null, null, "r").IsEmpty());
    }

    [Fact]
    public void CohortIsDrawnOnceAndKeptAcrossLaunchesAndCustomEventsAreLogged()
    {
        var log = CaptureLog();
        Load(0);
        EngineHost.Frames(2);
        string cohort = PlayerPrefs.GetString(CohortKey, null);
        // The stored cohort is one of the settings' cohorts or the empty string.
        Assert.Contains(cohort, Scenes.Settings.Cohorts.Append(""));
        Assert.Contains("[DalmevanAnalytics] Custom event: game_played_with_", log.ToString());

        // A new launch: nothing kept but PlayerPrefs, and a seed that would draw another cohort.
        EngineHost.Reset();
        Scenes.Register();
        PlayerPrefs.SetString(CohortKey, cohort);
        // (index + 6) % 6 keeps 0..5 as they are and maps the empty cohort's -1 to 5, so the seed
        // avoids the stored cohort's slot in a draw over 6; Load must still return the stored
        // cohort.
        SeedAwayFrom((Scenes.Settings.Cohorts.IndexOf(cohort) + 6) % 6, 6);
        Load(0);
        Assert.Equal(cohort, DalmevanSauce.GetPlayerCohort());
    }
}
