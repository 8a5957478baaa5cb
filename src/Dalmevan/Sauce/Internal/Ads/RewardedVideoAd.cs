/*
 * Base rewarded video with the same ready state and backoff refetch scheme as the interstitial,
 * but its completion carries a bool: true when the reward callback fires, and false when the ad
 * closes or fails to play. IsFetching marks a fetch in progress, from Fetch until a load or a load
 * failure.
 */
using System;
using ExponentialBackoff;

namespace Dalmevan.Sauce.Internal.Ads
{
    public class RewardedVideoAd
    {
        private const string TAG = "RewardedVideoAd";
        public Action<bool> OnComplete;
        public Action OnAdLoaded;
        public Action OnAdFailed;
        protected string _adUnit;
        protected bool IsFetching;

        private string _mediation;
        private bool _loaded;
        private readonly bool _autofetch;
        private ExpBackoff _backoff;

        /// <summary>
        /// Will not autofetch if the autofetch is false.
        /// </summary>
        public RewardedVideoAd(string mediation, string adUnit, bool autofetch)
        {
            DebugLog("Creating an rewarded video for ad unit " + adUnit);
            _mediation = mediation;
            _adUnit = adUnit;
            _autofetch = autofetch;
            
            // Bound to the virtual Fetch, so retries run the subclass override.
            _backoff = ExponentialBackoff.ExponentialBackoff.CreateExpBackoff(Fetch, TAG);
        }

        protected virtual void Fetch()
        {
            DebugLog("Fetch");
            _loaded = false;
            IsFetching = true;
        }

        protected void AutoFetch()
        {
            if (_autofetch)
            {
                _backoff.Start();
            }
            else
            {
                DebugLog("AUTOFETCH IS DISABLED. IF THIS IS FOR TEST PURPOSES, IGNORE THIS MESSAGE");
            }
        }

        /// <summary>
        /// Unlike the interstitial base, this base Show clears readiness at once.
        /// </summary>
        public virtual void Show()
        {
            DebugLog("Show");
            _loaded = false;
        }

        /// <summary>
        /// Listeners run only once. If the reward callback completes with true and a close follows,
        /// the second Complete finds OnComplete null, so callers never see false after true. Both
        /// calls still run AutoFetch.
        /// </summary>
        protected void Complete(bool complete)
        {
            _loaded = false;
            OnComplete?.Invoke(complete);
            OnComplete = null;
            AutoFetch();
        }

        public virtual bool IsLoaded()
        {
            return _loaded;
        }

        public void Destroy()
        {
            DebugLog("Destroy");
            UnregisterEvents();
        }




        

        /**------------------
            CALLBACKS
        ------------------*/

        protected virtual void RegisterEvents()
        {
            DebugLog("RegisterEvents");
        }

        protected virtual void UnregisterEvents()
        {
            DebugLog("UnregisterEvents");
            OnComplete = null;
            OnAdLoaded = null;
            OnAdFailed = null;
        }

        protected void OnAdLoadedCallback()
        {
            DebugLog("OnAdLoadedCallback");
            _loaded = true;
            _backoff.Reset();
            IsFetching = false;
            OnAdLoaded?.Invoke();
        }

        /// <summary>
        /// Clears IsFetching and schedules a retry before notifying listeners; no completion is
        /// sent because nothing was shown.
        /// </summary>
        protected void OnAdFailedCallback(string errorMsg)
        {
            DebugLog("OnAdFailedCallback, error: " + errorMsg);
            IsFetching = false;
            AutoFetch();
            OnAdFailed?.Invoke();
        }

        protected void OnAdFailedToPlayCallback(string errorMsg)
        {
            DebugLog("OnAdFailedToPlayCallback, error: " + errorMsg);
            Complete(false);
        }

        protected void OnAdExpiredCallback()
        {
            DebugLog("OnAdExpiredCallback");
            _loaded = false;
            AutoFetch();
        }

        protected void OnAdClosedCallback()
        {
            DebugLog("OnAdClosedCallback");
            Complete(false);
        }

        protected void OnAdReceivedRewardCallback()
        {
            DebugLog("OnAdReceivedRewardCallback");
            Complete(true);
        }

        protected void DebugLog(string message)
        {
            DalmevanLog.Log(TAG, "RewardedVideoAd - Mediation: " + _mediation + " - AdUnit: " + _adUnit + " - " + message);
        }
    }
}
