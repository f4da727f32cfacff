// Stand-in for the ad network's SDK and its native bridge: it shows nothing, and answers through AdsEvents on a later frame, as the SDK does.
using System;
using UnityEngine;

namespace CALRONOR.Mob.Internal.Ads
{
    /// <summary>
    /// Init ignores its app id, and the other calls answer only through UnityThreadDispatcher,
    /// never inside the call itself. Loads fail only while Application.internetReachability is
    /// NotReachable, and a show uses up the loaded ad.
    /// </summary>
    public class NativeAds : INativeAds
    {
        const string NO_INTERNET_ERROR = "No internet connection";

        string _interstitialId;
        string _fullscreenVideoId;
        bool _fullscreenVideoLoaded;

        public void Init(string appId)
        {
        }

        public void LoadInterstitialAd(string adId)
        {
            Answer(() =>
            {
                if (IsOffline())
                {
                    AdsEvents.OnInterstitialFailedEvent?.Invoke(adId, NO_INTERNET_ERROR);
                    return;
                }
                _interstitialId = adId;
                AdsEvents.OnInterstitialLoadedEvent?.Invoke(adId);
            });
        }

        public void ShowInterstitialAd()
        {
            string adId = _interstitialId;
            _interstitialId = null;
            if (adId == null)
            {
                return;
            }
            Answer(() =>
            {
                AdsEvents.OnInterstitialShownEvent?.Invoke(adId);
                Answer(() => AdsEvents.OnInterstitialClosedEvent?.Invoke(adId));
            });
        }

        public void LoadFullscreenVideoAd(string adId)
        {
            _fullscreenVideoId = adId;
            Answer(() =>
            {
                if (IsOffline())
                {
                    AdsEvents.OnFullscreenVideoFailedToLoadEvent?.Invoke(adId, NO_INTERNET_ERROR);
                    return;
                }
                _fullscreenVideoLoaded = true;
                AdsEvents.OnFullscreenVideoLoadedEvent?.Invoke(adId);
            });
        }

        public void ShowFullscreenVideoAd()
        {
            string adId = _fullscreenVideoId;
            bool loaded = _fullscreenVideoLoaded;
            _fullscreenVideoLoaded = false;
            Answer(() =>
            {
                if (loaded)
                {
                    AdsEvents.OnFullscreenVideoClosedEvent?.Invoke(adId);
                }
                else
                {
                    AdsEvents.OnFullscreenVideoFailedToPlayEvent?.Invoke(adId, "No fullscreen video loaded");
                }
            });
        }

        public void DisplayBannerAd(string adId, BannerAdPosition position)
        {
            Answer(() =>
            {
                if (IsOffline())
                {
                    AdsEvents.OnBannerFailedEvent?.Invoke(adId, NO_INTERNET_ERROR);
                }
                else
                {
                    AdsEvents.OnBannerShownEvent?.Invoke(adId);
                }
            });
        }

        // Nothing is on a screen here: a removed banner only stops being shown.
        public void RemoveBannerAd()
        {
        }

        static bool IsOffline()
        {
            return Application.internetReachability == NetworkReachability.NotReachable;
        }

        static void Answer(Action answer)
        {
            UnityThreadDispatcher.DispatchInUnityThread(answer);
        }
    }
}
