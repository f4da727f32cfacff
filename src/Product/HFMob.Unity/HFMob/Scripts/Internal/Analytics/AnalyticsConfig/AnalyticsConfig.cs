/*
 * Serializable analytics settings edited in the Inspector: the SDK vendor, its app id and channel,
 * and an app name that only one vendor needs.
 */
using System;
using UnityEngine;

namespace CALRONOR.Mob.Internal.Analytics
{
    [Serializable]
    public class AnalyticsConfig
    {
        [Tooltip("SDK 的厂商类型")]
        public AnalyticsVendor vender;

        [Tooltip("统计 SDK 的 app id")]
        public string appId;

        [Tooltip("统计 SDK 的渠道参数")]
        public string channel;

        [Tooltip("统计 SDK 的 app name（用 DataRangers 时必填，其他不必填）")]
        public string appName;
    }
}
