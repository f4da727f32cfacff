/*
 * Creates the ad objects over one shared native bridge. Init first sets up the thread dispatcher
 * and the bridge. It then takes one of two paths. If the slots use server config and a check is
 * due, it runs the server check as a coroutine on HFMobBehaviour and calls CreateAds from that
 * callback. Otherwise it calls CreateAds at once. CreateAds makes an ad only for a non-empty slot
 * id, and only while activeOnServer is true. IsInited turns true as soon as the bridge exists,
 * before any ad does.
 */
using System;
using CALRONOR.Mob.Internal;
using CALRONOR.Mob.Internal.Ads;

namespace CALRONOR.Mob
{
    public static class HFAds
    {
        public static bool autoLoad = true;
        public static InterstitialAd interstitial;
        public static FullscreenVideoAd fullscreenVideo;
        public static BannerAd banner;

        internal static bool activeOnServer = true;
        static INativeAds s_nativeAds;

        public static bool IsInited()
        {
            return s_nativeAds != null;
        }

        public static void Init(AdSlots slots, Action onComplete)
        {
            UnityThreadDispatcher.Init();
            s_nativeAds = new NativeAds();
            s_nativeAds.Init(slots.AdsAppId);
            if (slots.UseConfigOnServer && AdsServerConfig.ShouldCheckServerConfig())
            {
                HFMobBehaviour.Instance.StartCoroutine(AdsServerConfig.CheckServerConfig(response =>
                {
                    if (response != null)
                    {
                        AdsServerConfig.ApplyServerConfig(response);
                    }
                    // Even a null response goes on to CreateAds, so init completes either way.
                    CreateAds(slots, onComplete);
                }));
                return;
            }
            CreateAds(slots, onComplete);
        }

        static void CreateAds(AdSlots slots, Action onComplete)
        {
            if (activeOnServer)
            {
                if (!string.IsNullOrEmpty(slots.InterstitialAdId))
                {
                    interstitial = new InterstitialAd(s_nativeAds, slots.InterstitialAdId);
                }
                if (!string.IsNullOrEmpty(slots.FullscreenVideoAdId))
                {
                    fullscreenVideo = new FullscreenVideoAd(s_nativeAds, slots.FullscreenVideoAdId);
                }
                if (!string.IsNullOrEmpty(slots.BannerAdId))
                {
                    banner = new BannerAd(s_nativeAds, slots.BannerAdId);
                }
            }
            if (onComplete != null)
            {
                onComplete();
            }
        }
    }
}
