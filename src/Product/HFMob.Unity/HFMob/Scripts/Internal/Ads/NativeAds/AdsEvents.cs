/*
 * These are public static delegate fields, not events, so a plain = replaces every earlier
 * handler. Raising one needs a null check when nothing is attached. Interstitials report load,
 * show, click, close, expiry and failure. Banners report only show, click and failure. Fullscreen
 * videos have no show or click, but separate load and play failures.
 */
using System;

namespace CALRONOR.Mob.Internal.Ads
{
    // 原生广告 SDK 的回调，参数为广告 id（失败时还有错误信息）
    public static class AdsEvents
    {
        public static Action<string> OnBannerShownEvent;
        public static Action<string> OnBannerClickedEvent;
        public static Action<string, string> OnBannerFailedEvent;

        public static Action<string> OnInterstitialLoadedEvent;
        public static Action<string> OnInterstitialShownEvent;
        public static Action<string> OnInterstitialClickedEvent;
        public static Action<string> OnInterstitialClosedEvent;
        public static Action<string> OnInterstitialExpiredEvent;
        public static Action<string, string> OnInterstitialFailedEvent;

        public static Action<string> OnFullscreenVideoLoadedEvent;
        public static Action<string> OnFullscreenVideoClosedEvent;
        public static Action<string> OnFullscreenVideoExpiredEvent;
        public static Action<string, string> OnFullscreenVideoFailedToLoadEvent;
        public static Action<string, string> OnFullscreenVideoFailedToPlayEvent;
    }
}
