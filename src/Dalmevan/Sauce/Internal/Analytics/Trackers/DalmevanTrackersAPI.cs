/*
 * Builds a GET URL from the base address, the event's query string and a data source token, then
 * sends it through Requests. TrackersParams.ToString writes the query part: a '?', then
 * event_name, then each parameter with its value URL-encoded. Success and failure are only logged
 * and then passed on to the optional callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using Dalmevan.Sauce.Internal.GDPR;

namespace Dalmevan.Sauce.Internal.Analytics.Trackers
{
    public static class DalmevanTrackersAPI
    {
        private const string TAG = "DalmevanTrackersAPI";
        private const string BaseUrl = "https://tracking-service.example/";
        private const string Token = "YOUR_DATA_SOURCE_TOKEN";
        private const string DataSource = "&data_source=" + Token;
        private const string TokenCrossPromo = "YOUR_CROSS_PROMO_DATA_SOURCE_TOKEN";
        private const string DataSourceCrossPromo = "&data_source=" + TokenCrossPromo;

        /// <summary>
        /// The data source is appended after the parameters, so it is the last query pair, as in
        /// "?event_name=fs_shown&amp;bundle_id=...&amp;data_source=" followed by the token.
        /// </summary>
        public static void Track(TrackersParams data, Action onSuccess, Action onError, bool crosspromo = false)
        {
            //  Build url:
            var url = $"{BaseUrl}{data}{ (crosspromo ? DataSourceCrossPromo : DataSource)}";
            
            //  Wire to requests:
            Requests.Get(url, null, request =>
            {
                DalmevanLog.Log(TAG, $"Successfully tracked: {url}");
                onSuccess?.Invoke();
            }, request =>
            {
                DalmevanLog.Log(TAG, $"Error while tracking: {url}");
                onError?.Invoke();
            });
        }
    }
    
    [Serializable]
    public class TrackersParams
    {
        public string event_name;
        public Dictionary<string, string> parameters;

        public override string ToString()
        {
            var final = "?";
            // A null or empty event_name throws, so Track fails before any request is made.
            if (!string.IsNullOrEmpty(event_name))
            {
                final += "event_name=" + event_name;
            }
            else
            {
                throw new Exception("Parameter: event_name is mandatory.");
            }
            
            // Only values are encoded; keys go in as they are, and entries with an empty key are
            // dropped. A null parameters dictionary throws here.
            foreach (var parameter in parameters)
            {
                if(!string.IsNullOrEmpty(parameter.Key))
                    final += $"&{parameter.Key}={System.Net.WebUtility.UrlEncode(parameter.Value)}";
            }
            return final;
        }
    }
}
