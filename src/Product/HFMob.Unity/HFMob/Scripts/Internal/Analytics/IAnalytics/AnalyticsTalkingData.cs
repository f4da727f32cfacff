/*
 * Implements IAnalytics by forwarding each call to the TalkingData game analytics SDK. Levels map
 * to mission begin, fail and complete events, and custom events go to OnEvent. Init must run
 * before the other calls.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CALRONOR.Mob.Internal.Analytics
{
    public sealed class AnalyticsTalkingData : IAnalytics
    {
        public void Init(AnalyticsConfig config)
        {
            TalkingDataGA.OnStart(config.appId, config.channel);
            // The device identifier is used as the account id, so data is grouped per device.
            TDGAAccount.SetAccount(SystemInfo.deviceUniqueIdentifier);
        }

        public void StartLevel(string level)
        {
            TDGAMission.OnBegin(level);
        }

        public void FailLevel(string level, string failCause)
        {
            TDGAMission.OnFailed(level, failCause);
        }

        public void FinishLevel(string level)
        {
            TDGAMission.OnCompleted(level);
        }

        public void CustomEvent(string eventId, string info)
        {
            if (string.IsNullOrEmpty(info))
            {
                TalkingDataGA.OnEvent(eventId, null);
                return;
            }

            // info is sent under a key equal to eventId; for example, CustomEvent("shop", "open")
            // sends {"shop": "open"}.
            TalkingDataGA.OnEvent(eventId, new Dictionary<string, object> { { eventId, info } });
        }
    }
}
