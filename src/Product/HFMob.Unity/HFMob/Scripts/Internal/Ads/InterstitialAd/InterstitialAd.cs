/*
 * Manages one interstitial ad unit through an INativeAds bridge and the static AdsEvents. Loading
 * is requested from the native side and confirmed by a loaded event. Show starts the ad and
 * schedules a 5 second check on HFMobBehaviour; if no shown event has arrived by then, Complete is
 * forced. Complete, reached by a close event or by that timeout, fires OnCompleted once and
 * reloads when HFAds.autoLoad is set. Load failures are retried after a delay, expiry reloads, and
 * Destroy must be called to unsubscribe from the static events.
 */
using System;
using UnityEngine;

namespace CALRONOR.Mob.Internal.Ads
{
    public class InterstitialAd
    {
        public Action OnAdLoaded;
        public Action OnCompleted;
        public Action OnAdClicked;
        public Action OnAdFailed;

        INativeAds _nativeAds;
        string _adId;
        bool _loaded;

        /// <summary>
        /// Delay before ShowTimeoutCheck runs after Show; the constructor assigns a new 5 second
        /// wait again.
        /// </summary>
        WaitForSeconds _timeoutWait = new WaitForSeconds(5f);

        /// <summary>
        /// Reset by Show and set by the shown event; ShowTimeoutCheck reads it to tell whether the
        /// ad appeared.
        /// </summary>
        bool _shown;
        /// <summary>
        /// Cached delegates, so repeated retries and timeout checks each reuse one allocation.
        /// </summary>
        Action _loadingAction;
        Action _timeoutCheckAction;
        WaitForSeconds _retryWait;
        WaitForSeconds _retryNoNetworkWait;
        string _loadingLog;
        string _loadedLog;
        string _showLog;
        string _isShownLog;
        string _clickLog;
        string _closeLog;
        string _expireLog;
        string _failLog;

        public InterstitialAd(INativeAds nativeAds, string adId)
        {
            UnityEngine.Debug.Log("[HFAds] Creating an interstitial for ad id " + adId);
            _nativeAds = nativeAds;
            _adId = adId;
            _loaded = false;
            _loadingAction = LoadAd;
            _timeoutCheckAction = ShowTimeoutCheck;
            _timeoutWait = new WaitForSeconds(5f);

            CacheLogs();
            RegisterEvents();
            if (HFAds.autoLoad)
            {
                LoadAd();
            }
        }

        public void Destroy()
        {
            UnityEngine.Debug.Log("[HFAds] Destroying interstitial for ad id " + _adId);
            UnregisterEvents();
            OnAdLoaded = null;
            OnAdClicked = null;
            OnAdFailed = null;
            OnCompleted = null;
            _nativeAds = null;
        }

        public bool IsLoaded()
        {
            return _loaded;
        }

        public void Show()
        {
            UnityEngine.Debug.Log(_showLog);
            // Cleared before the native call, so a shown event from an earlier display cannot
            // satisfy this timeout check.
            _shown = false;
            _nativeAds.ShowInterstitialAd();
            // Scheduled on every Show and not cancelled by a close. After a normal display it
            // still runs, but _shown is then true and it does nothing.
            Internal.HFMobBehaviour.InvokeAfter(_timeoutCheckAction, _timeoutWait);
        }

        void ShowTimeoutCheck()
        {
            // Example: Show at t=0 with no shown event by t=5 s, so Complete runs and the caller's
            // OnCompleted fires even though nothing was displayed.
            if (!_shown)
            {
                UnityEngine.Debug.Log("Intersitial show timeout. Force to complete the Interstitial.");
                // It seems that interstitial load successfully but fails to show 
                // Complete it to prevent stuck
                Complete();
            }
        }

        void CacheLogs() {
            _loadingLog = "[HFAds] Loading interstitial for ad id " + _adId;
            _loadedLog = "[HFAds] Interstitial ad for ad id " + _adId + " loaded";
            _showLog = "[HFAds] Showing interstitial for ad id " + _adId;
            _isShownLog = "[HFAds] Interstitial for ad id " + _adId + " displayed";
            _clickLog = "[HFAds] Interstitial ad for ad id " + _adId + " clicked";
            _closeLog = "[HFAds] Interstitial for ad id " + _adId + " closed";
            _expireLog = "[HFAds] Interstitial for ad id " + _adId + " expired";
            _failLog = "[HFAds] Interstitial for ad id " + _adId + " failed to load";
        }

        void LoadAd() {
            UnityEngine.Debug.Log(_loadingLog);
            _loaded = false;
            _nativeAds.LoadInterstitialAd(_adId);
        }

        /// <summary>
        /// Unlike the fullscreen wrapper, _loaded is cleared here only through LoadAd or the else
        /// branch.
        /// </summary>
        void Complete() {
            if (OnCompleted != null) {
                OnCompleted();
            }
            // Cleared after the call, so if both the timeout and a later close reach Complete, the
            // caller's callback runs only once; the reload still runs each time.
            OnCompleted = null;
            // Load new ad if flagged
            if (HFAds.autoLoad) {
                LoadAd();
            } else {
                _loaded = false;
            }
        }

        void RegisterEvents() {
            AdsEvents.OnInterstitialLoadedEvent += OnInterstitialLoaded;
            AdsEvents.OnInterstitialShownEvent += OnInterstitialShown;
            AdsEvents.OnInterstitialClickedEvent += OnInterstitialClicked;
            AdsEvents.OnInterstitialClosedEvent += OnInterstitialClosed;
            AdsEvents.OnInterstitialExpiredEvent += OnInterstitialExpired;
            AdsEvents.OnInterstitialFailedEvent += OnInterstitialFailed;
        }

        void UnregisterEvents() {
            AdsEvents.OnInterstitialLoadedEvent -= OnInterstitialLoaded;
            AdsEvents.OnInterstitialShownEvent -= OnInterstitialShown;
            AdsEvents.OnInterstitialClickedEvent -= OnInterstitialClicked;
            AdsEvents.OnInterstitialClosedEvent -= OnInterstitialClosed;
            AdsEvents.OnInterstitialExpiredEvent -= OnInterstitialExpired;
            AdsEvents.OnInterstitialFailedEvent -= OnInterstitialFailed;
        }

        void OnInterstitialLoaded(string adId) {
            if (_adId == adId) {
                UnityEngine.Debug.Log(_loadedLog);
                _loaded = true;
                if (OnAdLoaded != null) {
                    OnAdLoaded();
                }
            }
        }

        void OnInterstitialShown(string adId) {
            if (_adId == adId) {
                UnityEngine.Debug.Log(_isShownLog);
                // Only this flag changes on display; no public callback is raised for it.
                _shown = true;
            }
        }

        void OnInterstitialClicked(string adId) {
            if (_adId == adId) {
                UnityEngine.Debug.Log(_clickLog);
                if (OnAdClicked != null) {
                    OnAdClicked();
                }
            }
        }

        void OnInterstitialClosed(string adId) {
            if (_adId == adId) {
                UnityEngine.Debug.Log(_closeLog);
                // A normal close is the usual route to Complete.
                Complete();
            }
        }

        void OnInterstitialExpired(string adId) {
            if (_adId == adId) {
                UnityEngine.Debug.Log(_expireLog);
                if (HFAds.autoLoad) {
                    LoadAd();
                }
            }
        }

        void OnInterstitialFailed(string adId, string error) {
            if (_adId == adId) {
                UnityEngine.Debug.Log(_failLog);
                UnityEngine.Debug.Log(error);
                if (HFAds.autoLoad) {
                    // Retry delay: 5 seconds when the device reports no network, 3 seconds
                    // otherwise, both run through HFMobBehaviour.InvokeAfter.
                    if (Application.internetReachability == NetworkReachability.NotReachable) {
                        Debug.Log("Network is not available, waiting 3 seconds before loading again...");
                        if (_retryNoNetworkWait == null) {
                            // Created lazily on the first failure of this kind and reused
                            // afterwards.
                            _retryNoNetworkWait = new WaitForSeconds(5);
                        }
                        Internal.HFMobBehaviour.InvokeAfter(_loadingAction, _retryNoNetworkWait);
                    } else {
                        if (_retryWait == null) {
                            _retryWait = new WaitForSeconds(3);
                        }
                        Internal.HFMobBehaviour.InvokeAfter(_loadingAction, _retryWait);                    
                    }
                }
                // Raised on every failed load, including ones that are about to be retried.
                if (OnAdFailed != null) {
                    OnAdFailed();
                }
            }
        }
    }
}
