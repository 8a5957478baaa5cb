using UnityEngine;

namespace Dalmevan.Sauce.Internal.Ads
{
    /// <summary>
    /// When an interstitial may show: until the first interstitial has shown, only once
    /// delayBeforeFirst seconds have passed since these conditions were made; after it, once
    /// delayBetween seconds have passed since the last ad (interstitial or rewarded video) or
    /// maxGamesBetween games were played since the last interstitial (0 turns the games rule
    /// off). The default has no delays, so it is always met. Time is the engine's real time.
    /// </summary>
    public class InterstitialAdDisplayConditions
    {
        private readonly int _delayBeforeFirst;
        private readonly int _delayBetween;
        private readonly int _maxGamesBetween;

        private readonly float _startTime;
        private float _lastAdTime;
        private int _gamesSinceLastInterstitial;
        private bool _interstitialDisplayed;

        public InterstitialAdDisplayConditions() : this(0, 0, 0)
        {
        }

        public InterstitialAdDisplayConditions(int delayBeforeFirst, int delayBetween, int maxGamesBetween)
        {
            _delayBeforeFirst = delayBeforeFirst;
            _delayBetween = delayBetween;
            _maxGamesBetween = maxGamesBetween;
            _startTime = Time.realtimeSinceStartup;
            _lastAdTime = _startTime;
        }

        public bool AreConditionsMet()
        {
            float now = Time.realtimeSinceStartup;
            if (!_interstitialDisplayed)
            {
                return now - _startTime >= _delayBeforeFirst;
            }
            return now - _lastAdTime >= _delayBetween
                   || (_maxGamesBetween > 0 && _gamesSinceLastInterstitial >= _maxGamesBetween);
        }

        public void InterstitialDisplayed()
        {
            _lastAdTime = Time.realtimeSinceStartup;
            _gamesSinceLastInterstitial = 0;
            _interstitialDisplayed = true;
        }

        public void RewardedVideoDisplayed(bool rewarded)
        {
            // Any rewarded video, rewarded or not, restarts the delay between ads.
            _lastAdTime = Time.realtimeSinceStartup;
        }

        public void GamePlayed()
        {
            _gamesSinceLastInterstitial++;
        }

        public string GetCurrentStateToString()
        {
            float now = Time.realtimeSinceStartup;
            return string.Format("Conditions met: {0} - Time since start: {1:0.0}s / {2}s - Time since last ad: {3:0.0}s / {4}s - Games since last interstitial: {5} / {6}",
                AreConditionsMet(), now - _startTime, _delayBeforeFirst, now - _lastAdTime, _delayBetween,
                _gamesSinceLastInterstitial, _maxGamesBetween);
        }
    }
}
