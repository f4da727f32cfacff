/*
 * Manages one fullscreen video ad unit through an INativeAds bridge and the static AdsEvents.
 * Loading is requested from the native side, and the result arrives later as an event that sets
 * the loaded flag. Show plays the ad. A close or a play failure goes through Complete, which fires
 * OnCompleted once and reloads when HFAds.autoLoad is set. Load failures are retried after a delay
 * scheduled on HFMobBehaviour, and an expired ad is reloaded. Every handler filters by ad id, and
 * Destroy must be called to unsubscribe from the static events.
 */
using System;
using UnityEngine;

namespace CALRONOR.Mob.Internal.Ads
{
    // Fullscreen video ad.
    public class FullscreenVideoAd
    {
        public Action OnAdLoaded;
        public Action OnCompleted;
        public Action OnAdFailed;

        INativeAds _nativeAds;
        string _adId;
        /// <summary>
        /// Set only by the loaded event and cleared by LoadAd and Complete, so IsLoaded reflects
        /// the native state as last reported.
        /// </summary>
        bool _loaded;
        /// <summary>
        /// Cached delegate to LoadAd, so each retry reuses it instead of allocating a new one.
        /// </summary>
        Action _loadingAction;
        /// <summary>
        /// Both waits are created lazily on the first failure of their kind and reused for later
        /// retries.
        /// </summary>
        WaitForSeconds _retryWait;
        WaitForSeconds _retryNoNetworkWait;
        string _loadingLog;
        string _loadedLog;
        string _showLog;
        string _closeLog;
        string _expireLog;
        string _failToLoadLog;
        string _failToPlayLog;

        public FullscreenVideoAd(INativeAds nativeAds, string adId)
        {
            UnityEngine.Debug.Log("[HFAds] Creating a fullscreen video for ad id " + adId);
            _nativeAds = nativeAds;
            _adId = adId;
            _loaded = false;
            _loadingAction = LoadAd;
            CacheLogs();
            RegisterEvents();
            // With auto-load off, nothing in this class starts a load, since LoadAd is private.
            if (HFAds.autoLoad)
            {
                LoadAd();
            }
        }

        public void Destroy()
        {
            UnityEngine.Debug.Log("[HFAds] Destroying fullscreen video for ad id " + _adId);
            UnregisterEvents();
            OnAdLoaded = null;
            OnCompleted = null;
            OnAdFailed = null;
            _nativeAds = null;
        }

        public bool IsLoaded()
        {
            return _loaded;
        }

        public void Show()
        {
            UnityEngine.Debug.Log(_showLog);
            // Neither checks IsLoaded nor passes the ad id; the native side plays whatever
            // fullscreen video it has loaded.
            _nativeAds.ShowFullscreenVideoAd();
        }

        void CacheLogs() {
            _loadingLog = "[HFAds] Loading fullscreen video for ad id " + _adId;
            _loadedLog = "[HFAds] Fullscreen video ad for ad id " + _adId + " loaded";
            _showLog = "[HFAds] Showing fullscreen video for ad id " + _adId;
            _closeLog = "[HFAds] Fullscreen video for ad id " + _adId + " closed";
            _expireLog = "[HFAds] Fullscreen video for ad id " + _adId + " expired";
            _failToLoadLog = "[HFAds] Fullscreen video for ad id " + _adId + " failed to load";
            _failToPlayLog = "[HFAds] Fullscreen video for ad id " + _adId + " failed to play";
        }

        void LoadAd() {
            UnityEngine.Debug.Log(_loadingLog);
            // Cleared before the request, so IsLoaded stays false until the new loaded event
            // arrives.
            _loaded = false;
            _nativeAds.LoadFullscreenVideoAd(_adId);
        }

        void Complete() {
            // Marks the played ad as used before the callback runs, so OnCompleted sees IsLoaded
            // as false.
            _loaded = false;
            if (OnCompleted != null) {
                OnCompleted();
            }
            // Cleared so OnCompleted runs once per assignment, even if both a close and a play
            // failure reach Complete.
            OnCompleted = null;
            // Load new ad if flagged
            if (HFAds.autoLoad) {
                LoadAd();
            } else {
                _loaded = false;
            }
        }

        void RegisterEvents() {
            AdsEvents.OnFullscreenVideoLoadedEvent += OnFullscreenVideoLoaded;
            AdsEvents.OnFullscreenVideoClosedEvent += OnFullscreenVideoClosed;
            AdsEvents.OnFullscreenVideoExpiredEvent += OnFullscreenVideoExpired;
            AdsEvents.OnFullscreenVideoFailedToLoadEvent += OnFullscreenVideoFailedToLoad;
            AdsEvents.OnFullscreenVideoFailedToPlayEvent += OnFullscreenVideoFailedToPlay;
        }

        void UnregisterEvents() {
            AdsEvents.OnFullscreenVideoLoadedEvent -= OnFullscreenVideoLoaded;
            AdsEvents.OnFullscreenVideoClosedEvent -= OnFullscreenVideoClosed;
            AdsEvents.OnFullscreenVideoExpiredEvent -= OnFullscreenVideoExpired;
            AdsEvents.OnFullscreenVideoFailedToLoadEvent -= OnFullscreenVideoFailedToLoad;
            AdsEvents.OnFullscreenVideoFailedToPlayEvent -= OnFullscreenVideoFailedToPlay;
        }

        void OnFullscreenVideoLoaded(string adId) {
            // The events are shared by every instance, so each handler ignores other ad ids.
            if (_adId == adId) {
                UnityEngine.Debug.Log(_loadedLog);
                _loaded = true;
                if (OnAdLoaded != null) {
                    OnAdLoaded();
                }
            }
        }

        void OnFullscreenVideoClosed(string adId) {
            if (_adId == adId) {
                UnityEngine.Debug.Log(_closeLog);
                Complete();
            }
        }

        void OnFullscreenVideoExpired(string adId) {
            if (_adId == adId) {
                UnityEngine.Debug.Log(_expireLog);
                // An expired ad is reloaded only when auto-load is on; otherwise _loaded is left
                // as it was.
                if (HFAds.autoLoad) {
                    LoadAd();
                }
            }
        }

        void OnFullscreenVideoFailedToLoad(string adId, string error) {
            if (_adId == adId) {
                UnityEngine.Debug.Log(_failToLoadLog);
                UnityEngine.Debug.Log(error);
                if (HFAds.autoLoad) {
                    // Retry delay: 5 seconds when the device reports no network, 3 seconds
                    // otherwise.
                    if (Application.internetReachability == NetworkReachability.NotReachable) {
                        Debug.Log("Network is not available, waiting 3 seconds before loading again...");
                        if (_retryNoNetworkWait == null) {
                            _retryNoNetworkWait = new WaitForSeconds(5);
                        }
                        // InvokeAfter runs LoadAd from a coroutine on the HFMobBehaviour object,
                        // which must already exist.
                        Internal.HFMobBehaviour.InvokeAfter(_loadingAction, _retryNoNetworkWait);
                    } else {
                        if (_retryWait == null) {
                            _retryWait = new WaitForSeconds(3);
                        }
                        Internal.HFMobBehaviour.InvokeAfter(_loadingAction, _retryWait);
                    }
                }
                // The caller hears about the failure right away, while the retry is still pending.
                if (OnAdFailed != null) {
                    OnAdFailed();
                }
            }
        }

        void OnFullscreenVideoFailedToPlay(string adId, string error) {
            if (_adId == adId) {
                UnityEngine.Debug.Log(_failToPlayLog);
                UnityEngine.Debug.Log(error);
                // A play failure completes the ad like a close does, so OnCompleted still fires
                // and the next ad loads.
                Complete();
            }
        }
    }
}
