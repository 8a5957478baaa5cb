/*
 * A banner tied to one mediation and one ad unit. Both names go into every log line. Two static
 * actions announce any banner showing or hiding. A per-instance action passes the shown banner's
 * height. The base class only logs and invokes these hooks; subclasses do the actual loading and
 * display.
 */
using System;

namespace Dalmevan.Sauce.Internal.Ads
{
    /// <summary>
    /// Base banner. Subclasses override Show, Hide and the event hooks, and report a displayed
    /// banner through OnAdShownCallback with its height.
    /// </summary>
    public class BannerAd
    {
        private const string TAG = "BannerAd";
        /// <summary>
        /// Static, so they fire for every banner instance. Listeners stay subscribed until they
        /// remove themselves.
        /// </summary>
        public static Action OnBannerShowing;
        public static Action OnBannerHiding;
        /// <summary>
        /// Per instance. UnregisterEvents clears it, so after Destroy it no longer reaches its old
        /// listeners.
        /// </summary>
        public Action<float> OnAdShown;

        protected string _adUnit;
        private string _mediation;

        public BannerAd(string mediation, string adUnit)
        {
            _mediation = mediation;
            _adUnit = adUnit;
            DebugLog("Creating a banner for ad unit " + adUnit);
        }

        public virtual void Show()
        {
            DebugLog("Show");
        }

        public virtual void Hide()
        {
            DebugLog("Hide");
            // Only Hide fires OnBannerHiding; Destroy does not.
            OnBannerHiding?.Invoke();
        }

        public virtual void Destroy()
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
            OnAdShown = null;
        }

        protected void OnAdShownCallback(float height)
        {
            DebugLog("OnAdShownCallback, height: " + height);
            // Fires the static action first, then the instance action with the height.
            OnBannerShowing?.Invoke();
            OnAdShown?.Invoke(height);
        }

        protected void DebugLog(string message)
        {
            DalmevanLog.Log(TAG, "BannerAd - Mediation: " + _mediation + " - AdUnit: " + _adUnit + " - " + message);
        }
    }
}
