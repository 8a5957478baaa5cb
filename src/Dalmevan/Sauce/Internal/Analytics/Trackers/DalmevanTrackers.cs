/*
 * Sends analytics events through DalmevanTrackersAPI. Each event is tagged with the bundle ID, the
 * app version, a session ID and the platform. TrackAppOpen starts a new session ID, so it has to
 * run before other events; until then session_id is null. SetConsent decides whether the GDPR
 * advertising ID or a placeholder is sent. Cross-promo events carry their own parameter set and go
 * to a separate data source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Dalmevan.Sauce.Internal.GDPR;

namespace Dalmevan.Sauce.Internal.Analytics.Trackers
{
    public static class DalmevanTrackers
    {
        private const string TAG = "DalmevanTrackers";
        private static bool _consent = false;
        /// <summary>
        /// Every event reports "android" as its platform, whatever device it runs on.
        /// </summary>
        private const string os = "android";
        private static string _sessionId;

        public static void SetConsent(bool consent)
        {
            _consent = consent;
        }

        public static void TrackAppOpen()
        {
            // Each app open gets a fresh GUID, and every later event reuses it until the next
            // call.
            _sessionId = Guid.NewGuid().ToString();
            TrackEvent("app_open");
        }

        public static void TrackFsShown()
        {
            TrackEvent("fs_shown");
        }
        
        public static void TrackRvShown()
        {
            TrackEvent("rv_shown");
        }

        public static void TrackCrossPromoEvent(string eventName, string promotedBundleId, string videoName)
        {
            // video_name keeps only the text after the last '/', so "promo/clips/a.mp4" becomes
            // "a.mp4". A null videoName throws here.
            var parameters = new Dictionary<string, string>()
            {
                { "bundle_id_source_game", Application.identifier},
                { "bundle_id_promoted_game", promotedBundleId},
                { "video_name", videoName.Split('/').Last() },
                { "platform", os },
                { "session_id", _sessionId },
                { "voodoosauce_version", "3.5.0" }
            };
            var data = new TrackersParams
            {
                event_name = eventName,
                parameters = parameters
            };
            // crosspromo: true sends the request to the cross-promo data source, and no callbacks
            // are passed.
            DalmevanTrackersAPI.Track(data, null, null, crosspromo: true);
        }

        private static void TrackEvent(string eventName, Dictionary<string, string> parameters = null)
        {
            // A dictionary passed in is filled in place. Add throws if it already holds any of the
            // keys below.
            if (parameters == null)
            {
                parameters = new Dictionary<string, string>();
            }
            
            parameters.Add("bundle_id", Application.identifier);
            parameters.Add("voodoosauce_version", "3.5.0");
            parameters.Add("app_version", Application.version);
            parameters.Add("session_id", _sessionId);
            parameters.Add("platform", os);
            // Without consent the ID is never read, and the placeholder text is sent instead.
            parameters.Add("idfa", _consent ? DalmevanGDPR.GetIDFA() : "no_consent_given");
            parameters.Add("__localisation", "true");
            
            var data = new TrackersParams
            {
                event_name = eventName,
                parameters = parameters
            };
            DalmevanTrackersAPI.Track(data, null, null);
        }
    }
}
