/*
 * Binds a rewarded video to one MoPub ad unit. The constructor subscribes to six MoPub events,
 * loads the plugins for the unit, then requests the first video. Each handler acts only when the
 * event carries this instance's ad unit id. Unlike the interstitial, load and play failures pass
 * MoPub's error text to the base callbacks. Reward and close arrive as two separate events, each
 * with its own callback.
 */
namespace Dalmevan.Sauce.Internal.Ads.MopubMediation
{
    public class MopubRewardedVideo : RewardedVideoAd
    {
        public MopubRewardedVideo(string adUnit, bool autofetch) : base("Mopub", adUnit, autofetch)
        {
            // Handlers are subscribed before the first request, so they are already in place when
            // a load or failure event arrives.
            RegisterEvents();
            // The plugins are loaded once, before the first request.
            MoPubWrapper.LoadRewardedVideoPluginsForAdUnits(adUnit);
            Fetch();
        }

        protected override void Fetch()
        {
            base.Fetch();
            MoPubAndroid.RequestRewardedVideo(_adUnit);
        }

        public override void Show()
        {
            base.Show();
            MoPubAndroid.ShowRewardedVideo(_adUnit);
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            MoPubManager.OnRewardedVideoLoadedEvent += OnRewardedVideoLoaded;
            MoPubManager.OnRewardedVideoFailedEvent += OnRewardedVideoFailed;
            MoPubManager.OnRewardedVideoExpiredEvent += OnRewardedVideoExpired;
            MoPubManager.OnRewardedVideoFailedToPlayEvent += OnRewardedVideoFailedToPlay;
            MoPubManager.OnRewardedVideoReceivedRewardEvent += OnRewardedVideoReceivedReward;
            MoPubManager.OnRewardedVideoClosedEvent += OnRewardedVideoClosed;
        }

        protected override void UnregisterEvents()
        {
            // Removes exactly the six handlers that RegisterEvents added.
            base.UnregisterEvents();
            MoPubManager.OnRewardedVideoLoadedEvent -= OnRewardedVideoLoaded;
            MoPubManager.OnRewardedVideoFailedEvent -= OnRewardedVideoFailed;
            MoPubManager.OnRewardedVideoExpiredEvent -= OnRewardedVideoExpired;
            MoPubManager.OnRewardedVideoFailedToPlayEvent -= OnRewardedVideoFailedToPlay;
            MoPubManager.OnRewardedVideoReceivedRewardEvent -= OnRewardedVideoReceivedReward;
            MoPubManager.OnRewardedVideoClosedEvent -= OnRewardedVideoClosed;
        }

        private void OnRewardedVideoLoaded(string adUnitId)
        {
            if (adUnitId == _adUnit)
            {
                OnAdLoadedCallback();
            }
        }

        private void OnRewardedVideoFailed(string adUnitId, string error)
        {
            if (adUnitId == _adUnit)
            {
                // Failure to load; the error text goes to the base callback.
                OnAdFailedCallback(error);
            }
        }

        private void OnRewardedVideoExpired(string adUnitId)
        {
            if (adUnitId == _adUnit)
            {
                OnAdExpiredCallback();
            }
        }

        private void OnRewardedVideoFailedToPlay(string adUnitId, string error)
        {
            if (adUnitId == _adUnit)
            {
                // Failure while playing a video that had loaded; this is reported through a
                // separate callback from load failure.
                OnAdFailedToPlayCallback(error);
            }
        }

        private void OnRewardedVideoReceivedReward(string adUnitId, string label, float amount)
        {
            if (adUnitId == _adUnit)
            {
                // The reward label and amount are dropped; only the fact that a reward was earned
                // is forwarded.
                OnAdReceivedRewardCallback();
            }
        }

        private void OnRewardedVideoClosed(string adUnitId)
        {
            if (adUnitId == _adUnit)
            {
                // Closing is reported separately from the reward, so a video closed without a
                // reward reaches only this callback.
                OnAdClosedCallback();
            }
        }
    }
}
