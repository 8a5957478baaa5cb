namespace Dalmevan.Sauce.Internal.Ads.MopubMediation
{
    /// <summary>
    /// A MoPub banner at the bottom of the screen. Showing creates it (MoPub loads and displays it
    /// and reports its height); hiding destroys it.
    /// </summary>
    public class MopubBanner : BannerAd
    {
        public MopubBanner(string adUnit) : base("Mopub", adUnit)
        {
            RegisterEvents();
            MoPubWrapper.LoadBannerPluginsForAdUnits(adUnit);
        }

        public override void Show()
        {
            base.Show();
            MoPubAndroid.CreateBanner(_adUnit, MoPubBase.AdPosition.BottomCenter);
        }

        public override void Hide()
        {
            base.Hide();
            MoPubAndroid.DestroyBanner(_adUnit);
        }

        public override void Destroy()
        {
            base.Destroy();
            MoPubAndroid.DestroyBanner(_adUnit);
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            MoPubManager.OnAdLoadedEvent += OnAdLoaded;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            MoPubManager.OnAdLoadedEvent -= OnAdLoaded;
        }

        private void OnAdLoaded(string adUnitId, float height)
        {
            if (adUnitId == _adUnit)
            {
                OnAdShownCallback(height);
            }
        }
    }
}
