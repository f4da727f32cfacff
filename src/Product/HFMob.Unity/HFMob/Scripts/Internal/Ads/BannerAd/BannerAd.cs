/*
 * Wraps one banner ad unit over an INativeAds bridge. The constructor subscribes to the static
 * AdsEvents banner events. Each handler ignores events whose ad id differs and forwards matching
 * ones to the public callbacks. Destroy unsubscribes and drops the bridge, so Show and Hide must
 * not be called afterwards. Without Destroy, the static events keep the object alive and its
 * handlers running.
 */
using System;

namespace CALRONOR.Mob.Internal.Ads
{
    public class BannerAd
    {
        public Action OnAdClicked;
        public Action OnAdFailed;
        public Action OnAdShown;

        INativeAds _nativeAds;
        string _adId;
        /// <summary>
        /// The log messages are built once in CacheLogs, so no event has to concatenate strings
        /// again.
        /// </summary>
        string _showLog;
        string _isShownLog;
        string _hideLog;
        string _clickLog;
        string _failLog;

        public BannerAd(INativeAds nativeAds, string adId)
        {
            UnityEngine.Debug.Log("[HFAds] Creating a banner for ad id " + adId);
            _nativeAds = nativeAds;
            _adId = adId;
            CacheLogs();
            RegisterEvents();
        }

        public void Destroy()
        {
            UnityEngine.Debug.Log("[HFAds] Destroying banner for ad id " + _adId);
            UnregisterEvents();
            OnAdClicked = null;
            OnAdFailed = null;
            OnAdShown = null;
            _nativeAds = null;
        }

        /// <summary>
        /// 显示广告，传入显示的位置。
        /// </summary>
        /// <param name="position"></param>
        public void Show(BannerAdPosition position)
        {
            UnityEngine.Debug.Log(_showLog);
            // Not guarded by any load check; display is left to the native side, at the chosen
            // position.
            _nativeAds.DisplayBannerAd(_adId, position);
        }

        public void Hide()
        {
            UnityEngine.Debug.Log(_hideLog);
            // No ad id is passed, so this removes whatever banner the native side is showing.
            _nativeAds.RemoveBannerAd();
        }

        void CacheLogs() {
            _showLog = "[HFAds] Showing banner for ad id " + _adId;
            _isShownLog = "[HFAds] Banner ad for ad id " + _adId + " displayed";
            _hideLog = "[HFAds] Hiding banner for ad id " + _adId;
            _clickLog = "[HFAds] Banner for ad id " + _adId + " did get clicked";
            _failLog = "[HFAds] Banner for ad id " + _adId + " failed to load";
        }

        void RegisterEvents() {
            AdsEvents.OnBannerShownEvent += OnBannerShown;
            AdsEvents.OnBannerClickedEvent += OnBannerClicked;
            AdsEvents.OnBannerFailedEvent += OnBannerFailed;
        }
        void UnregisterEvents() {
            AdsEvents.OnBannerShownEvent -= OnBannerShown;
            AdsEvents.OnBannerClickedEvent -= OnBannerClicked;
            AdsEvents.OnBannerFailedEvent -= OnBannerFailed;
        }
        void OnBannerShown(string adId) {
            if (adId == _adId) {
                UnityEngine.Debug.Log(_isShownLog);
                if (OnAdShown != null) {
                    OnAdShown();
                }
                // OnAdShown fires once per assignment because it is cleared after the first shown
                // event; the click and failure callbacks persist.
                OnAdShown = null;
            }
        }
        void OnBannerClicked(string adId) {
            if (adId == _adId) {
                UnityEngine.Debug.Log(_clickLog);
                if (OnAdClicked != null) {
                    OnAdClicked();
                }
            }
        }
        void OnBannerFailed(string adId, string error) {
            if (adId == _adId) {
                UnityEngine.Debug.Log(_failLog);
                UnityEngine.Debug.Log(error);
                // The failure is only reported; no reload is attempted here.
                OnAdFailed?.Invoke();
            }
        }
    }
}
