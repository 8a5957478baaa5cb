/*
 * Shows or hides this GameObject whenever BannerAd raises its banner events, and starts out
 * hidden. It keeps itself, or its parent if it has one, alive across scene loads.
 */
using UnityEngine;

namespace Dalmevan.Sauce.Internal.Ads
{
    public class BannerBackground : MonoBehaviour
    {
        private void Awake()
        {
            DontDestroyOnLoad(transform.parent != null ? transform.parent.gameObject : gameObject);
        }

        void Start()
        {
            BannerAd.OnBannerShowing += Show;
            BannerAd.OnBannerHiding += Hide;
            Hide();
        }

        private void OnDestroy()
        {
            // Removing the handlers stops the static events from calling Show or Hide on a
            // destroyed object.
            BannerAd.OnBannerShowing -= Show;
            BannerAd.OnBannerHiding -= Hide;
        }


        private void Hide()
        {
            gameObject.SetActive(false);
        }

        private void Show()
        {
            gameObject.SetActive(true);
        }
    }
}
