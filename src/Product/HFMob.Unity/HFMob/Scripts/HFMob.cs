/*
 * Entry points that hand initialization of ads, analytics or both to the single HFMobBehaviour
 * instance, along with the caller's completion callback.
 */
using System;
using CALRONOR.Mob.Internal;

namespace CALRONOR.Mob
{
    public static class HFMob
    {
        public static void Init(Action onInitComplete)
        {
            HFMobBehaviour.Instance.InitAll(onInitComplete);
        }

        public static void InitAdsOnly(Action onInitComplete)
        {
            HFMobBehaviour.Instance.InitAdsOnly(onInitComplete);
        }

        public static void InitAnalyticsOnly(Action onInitComplete)
        {
            HFMobBehaviour.Instance.InitAnalyticsOnly(onInitComplete);
        }
    }
}
