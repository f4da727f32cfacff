/*
 * Loading and showing are separate calls for each format, and the show calls take no id. Banners
 * skip the load step: they are displayed and removed directly.
 */
namespace CALRONOR.Mob.Internal.Ads
{
    // 原生广告 SDK 的桥接，结果通过 AdsEvents 回调
    public interface INativeAds
    {
        void Init(string appId);
        void LoadInterstitialAd(string adId);
        void ShowInterstitialAd();
        void LoadFullscreenVideoAd(string adId);
        void ShowFullscreenVideoAd();
        void DisplayBannerAd(string adId, BannerAdPosition position);
        void RemoveBannerAd();
    }
}
