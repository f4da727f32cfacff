/*
 * Serializable settings: Android ad slots, Android analytics config, and whether play may continue
 * offline, with its no-internet screen.
 */
using System;
using CALRONOR.Mob.Internal.Ads;
using CALRONOR.Mob.Internal.Analytics;
using UnityEngine;

namespace CALRONOR.Mob
{
    [Serializable]
    public class HFSettings
    {
        public AdSlots AndroidAdSlots;

        public AnalyticsConfig AndroidAnalytics;

        [Tooltip("允许无网络时继续游戏")]
        public bool allowNoInternet;
        [Tooltip("无网络连接时显示的 UI 预设体")]
        public GameObject noInternetUIPrefab;
    }
}
