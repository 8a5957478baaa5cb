using System.Collections;
using UnityEngine;
using Dalmevan.Sauce.Internal.Ads;
using Dalmevan.Sauce.Internal.Analytics.Trackers;

namespace Dalmevan.Sauce
{
    /// <summary>
    /// The SDK's start: put once in the first scene with its settings. It is kept across scenes
    /// and runs the SDK's coroutines.
    /// </summary>
    public class DalmevanSauceBehaviour : MonoBehaviour
    {
        private static DalmevanSauceBehaviour _instance;

        public DalmevanSettings settings = new DalmevanSettings();

        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
            // Set first: the MoPub ready event may arrive inside InitializeMopub and start a
            // coroutine here.
            _instance = this;

            DalmevanAds.Init(settings.AdUnits);
            DalmevanAds.InitializeMopub(settings);
            DalmevanTrackers.TrackAppOpen();
        }

        internal static DalmevanSettings GetSettings()
        {
            return _instance != null ? _instance.settings : null;
        }

        public static void InvokeCoroutine(IEnumerator coroutine)
        {
            _instance.StartCoroutine(coroutine);
        }
    }
}
