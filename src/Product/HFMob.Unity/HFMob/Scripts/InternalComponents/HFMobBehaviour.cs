/*
 * Hosts a single persistent GameObject that runs the SDK's start-up and its delayed callbacks.
 * Instance creates the object on first use. InvokeAfter, which the ad wrappers use for retries and
 * timeouts, starts coroutines on that object. InitAll, InitAdsOnly and InitAnalyticsOnly each load
 * HFSettings from Resources and then initialize analytics, ads or both, skipping any part that is
 * already initialized.
 */
using System;
using System.Collections;
using CALRONOR.Mob.Internal.Analytics;
using CALRONOR.Mob.Internal.Ads;
using CALRONOR.Mob.Internal.UI;
using UnityEngine;

namespace CALRONOR.Mob.Internal {
    public class HFMobBehaviour : MonoBehaviour {
        /// <summary>
        /// Set only by Instance; InvokeAfter reads it directly, so Instance must have been accessed
        /// first.
        /// </summary>
        static HFMobBehaviour s_instance;

        internal static HFMobBehaviour Instance {
            get {
                if (s_instance == null) {
                    GameObject go = new GameObject("HFMob");
                    s_instance = go.AddComponent<HFMobBehaviour>();
                    // Keeps the object, and any retry coroutines running on it, alive across scene
                    // loads.
                    DontDestroyOnLoad(go);
                }

                return s_instance;
            }
        }

        internal static void InvokeAfter(Action action, WaitForSeconds wait) {
            s_instance.StartCoroutine(s_instance.InvokeAfterCoroutine(action, wait));
        }

        IEnumerator InvokeAfterCoroutine(Action action, WaitForSeconds wait) {
            // The delay length comes from the passed WaitForSeconds, which callers cache and reuse
            // across calls.
            yield return wait;
            action();
        }

        HFSettings LoadSettings () {
            // Expects an HFMobLoader asset named HFMobLoader inside a Resources folder; a missing
            // asset or null settings throws.
            HFMobLoader loader = Resources.Load<HFMobLoader>("HFMobLoader");
            if (loader == null) {
                throw new Exception("Resources 加载 hfSettingsLoader 失败！");
            }
            HFSettings settings = loader.GetSettings();
            if (settings == null) {
                throw new Exception("HFSettings is null!");
            }
            return settings;
        }

        void Awake() {
            // Only root objects can be kept with DontDestroyOnLoad, so the component refuses to
            // sit under a parent; objects created by Instance are roots.
            if (this.transform != this.transform.root) {
                throw new Exception("HFMob 的预设体必须在根节点层。");
            }
            Debug.Log("[HFMob] Initializing HFMob v2.14 on GameObject " + this.name);
        }

        internal void InitAll(Action onInitComplete) {
            var settings = LoadSettings();
            // Analytics starts before ads, and only the ads path receives onInitComplete.
            InitHFAnalytics(settings);
            InitHFAds(settings, onInitComplete);
        }

        internal void InitAdsOnly(Action onInitComplete) {
            var settings = LoadSettings();
            InitHFAds(settings, onInitComplete);
        }

        internal void InitAnalyticsOnly(Action onInitComplete) {
            var settings = LoadSettings();
            InitHFAnalytics(settings);
            if (onInitComplete != null) {
                onInitComplete();
            }
        }

        void InitHFAds(HFSettings settings, Action onComplete) {
            // Already initialized: the callback runs at once and no second internet checker is
            // added.
            if (HFAds.IsInited()) {
                if (onComplete != null) {
                    onComplete();
                }
                return;
            }

            // Only the Android slot settings are passed.
            HFAds.Init(settings.AndroidAdSlots, onComplete);

            if (!settings.allowNoInternet) {
                HFInternetCheck noInternetChecker = gameObject.AddComponent<HFInternetCheck>();
                var noInternetUIPrefab = settings.noInternetUIPrefab;

                // A missing prefab is logged, and the checker stays attached without a UI to show.
                if (noInternetUIPrefab == null) {
                    Debug.LogError("无网络连接的 UI 预设体为 null!");
                    return;
                }
                noInternetChecker.SetUIPrefab(noInternetUIPrefab);
            }
        }

        void InitHFAnalytics(HFSettings settings) {
            if (HFAnalytics.IsInited()) {
                return;
            }
            HFAnalytics.Init(settings.AndroidAnalytics);
            HFAnalytics.OnAppStarted();
        }
    }
}
