/*
 * Binds an interstitial to one MoPub ad unit. The constructor subscribes to MoPub's static
 * interstitial events, loads the plugins for the unit, then requests the first ad. MoPub's events
 * are shared by every ad unit, so each handler ignores ids other than this one before forwarding
 * to the matching base-class callback. Fetch and Show run the base step first, then call into
 * MoPub's Android layer.
 */
namespace Dalmevan.Sauce.Internal.Ads.MopubMediation
{
    public class MopubInterstitial : InterstitialAd
    {
        public MopubInterstitial(string adUnit, bool autofetch) : base("Mopub", adUnit, autofetch)
        {
            // Handlers are subscribed before the first request, so they are already in place when
            // a load or failure event arrives.
            RegisterEvents();
            // The plugins are loaded once, before the first request.
            MoPubWrapper.LoadInterstitialPluginsForAdUnits(adUnit);
            Fetch();
        }

        protected override void Fetch()
        {
            base.Fetch();
            MoPubAndroid.RequestInterstitialAd(_adUnit);
        }

        public override void Show()
        {
            base.Show();
            MoPubAndroid.ShowInterstitialAd(_adUnit);
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            MoPubManager.OnInterstitialLoadedEvent += OnInterstitialLoaded;
            MoPubManager.OnInterstitialFailedEvent += OnInterstitialFailed;
            MoPubManager.OnInterstitialClickedEvent += OnInterstitialClicked;
            MoPubManager.OnInterstitialDismissedEvent += OnInterstitialDismissed;
            MoPubManager.OnInterstitialExpiredEvent += OnInterstitialExpired;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            // Removes exactly the five handlers that RegisterEvents added, keyed to the same
            // events.
            MoPubManager.OnInterstitialLoadedEvent -= OnInterstitialLoaded;
            MoPubManager.OnInterstitialFailedEvent -= OnInterstitialFailed;
            MoPubManager.OnInterstitialClickedEvent -= OnInterstitialClicked;
            MoPubManager.OnInterstitialDismissedEvent -= OnInterstitialDismissed;
            MoPubManager.OnInterstitialExpiredEvent -= OnInterstitialExpired;
        }

        private void OnInterstitialLoaded(string adUnitId)
        {
            // Without this filter, every instance would also react to loads of other ad units.
            if (adUnitId == _adUnit)
            {
                OnAdLoadedCallback();
            }
        }

        private void OnInterstitialFailed(string adUnitId, string error)
        {
            if (adUnitId == _adUnit)
            {
                // The error text goes only to the log here, because this base callback takes no
                // error argument.
                DebugLog("Failed to load, error: " + error);
                OnAdFailedCallback();
            }
        }

        private void OnInterstitialClicked(string adUnitId)
        {
            if (adUnitId == _adUnit)
            {
                OnAdClickedCallback();
            }
        }

        private void OnInterstitialDismissed(string adUnitId)
        {
            if (adUnitId == _adUnit)
            {
                OnAdClosedCallback();
            }
        }

        private void OnInterstitialExpired(string adUnitId)
        {
            if (adUnitId == _adUnit)
            {
                OnAdExpiredCallback();
            }
        }
    }
}
