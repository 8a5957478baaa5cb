/*
 * Base interstitial that tracks whether an ad is ready and refetches through an exponential
 * backoff helper wrapped around Fetch. Subclass callbacks drive the state. A load marks it ready
 * and resets the backoff. A close runs Complete, which clears readiness, fires and then drops
 * OnComplete, and refetches. Expiry and load failure also trigger a refetch.
 */
using System;
using ExponentialBackoff;

namespace Dalmevan.Sauce.Internal.Ads
{
    /// <summary>
    /// Base interstitial. Subclasses override Fetch, Show and the event hooks, and report back
    /// through the protected callbacks. IsLoaded is true only between a successful load and the
    /// next fetch, close or expiry.
    /// </summary>
    public class InterstitialAd
    {
        private const string TAG = "InterstitialAd";
        public Action OnComplete;
        public Action OnAdClicked;
        public Action OnAdLoaded;
        public Action OnAdFailed;

        protected string _adUnit;
        private string _mediation;
        private bool _loaded;
        private readonly bool _autofetch;
        private ExpBackoff _backoff;

        /// <summary>
        /// Will not autofetch if the autofetch is false.
        /// </summary>
        public InterstitialAd(string mediation, string adUnit, bool autofetch)
        {
            DebugLog("Creating an interstitial for ad unit " + adUnit);
            _mediation = mediation;
            _adUnit = adUnit;
            _autofetch = autofetch;
            
            // Fetch is virtual, so this delegate calls the subclass override even though it is
            // created in the base constructor.
            _backoff = ExponentialBackoff.ExponentialBackoff.CreateExpBackoff(Fetch, TAG);
        }

        protected virtual void Fetch()
        {
            DebugLog("Fetch");
            _loaded = false;
        }

        /// <summary>
        /// With autofetch off, nothing refetches after a close, failure or expiry.
        /// </summary>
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

        public virtual void Show()
        {
            DebugLog("Show");
        }

        public virtual bool IsLoaded()
        {
            return _loaded;
        }

        /// <summary>
        /// OnComplete is cleared after it is invoked, so handlers added for one show fire only
        /// once.
        /// </summary>
        protected void Complete()
        {
            _loaded = false;
            OnComplete?.Invoke();
            OnComplete = null;
            AutoFetch();
        }

        /// <summary>
        /// Only detaches events and clears the public callbacks; it makes no call on _backoff.
        /// </summary>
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
            OnAdClicked = null;
            OnAdFailed = null;
            OnAdLoaded = null;
        }

        protected void OnAdLoadedCallback()
        {
            DebugLog("OnAdLoadedCallback");
            _backoff.Reset();
            _loaded = true;
            OnAdLoaded?.Invoke();
        }

        protected void OnAdClickedCallback()
        {
            DebugLog("OnAdClickedCallback");
            OnAdClicked?.Invoke();
        }

        protected void OnAdClosedCallback()
        {
            DebugLog("OnAdClosedCallback");
            Complete();
        }

        protected void OnAdExpiredCallback()
        {
            DebugLog("OnAdExpiredCallback");
            _loaded = false;
            AutoFetch();
        }

        /// <summary>
        /// The retry is scheduled before OnAdFailed listeners run.
        /// </summary>
        protected void OnAdFailedCallback()
        {
            DebugLog("OnAdFailedCallback");
            AutoFetch();
            OnAdFailed?.Invoke();
        }

        protected void DebugLog(string message)
        {
            DalmevanLog.Log(TAG, "InterstitialAd - Mediation: " + _mediation + " - AdUnit: " + _adUnit + " - " + message);
        }
    }
}
