/*
 * Forwards game analytics to one IAnalytics backend, which Init picks from the config's vendor.
 * TalkingData is the only vendor. Every other method calls that backend, so Init must run first;
 * IsInited tells whether it has.
 */
using CALRONOR.Mob.Internal.Analytics;

namespace CALRONOR.Mob
{
    public static class HFAnalytics
    {
        static IAnalytics s_analytics;

        public static bool IsInited()
        {
            return s_analytics != null;
        }

        public static void Init(AnalyticsConfig config)
        {
            if (config.vender == AnalyticsVendor.TalkingData)
            {
                s_analytics = new AnalyticsTalkingData();
            }
            s_analytics.Init(config);
        }

        public static void OnAppStarted()
        {
            // App start is sent as a custom event named app_started with no info.
            s_analytics.CustomEvent("app_started", null);
        }

        public static void StartLevel(string level)
        {
            s_analytics.StartLevel(level);
        }

        public static void FailLevel(string level, string failCause)
        {
            s_analytics.FailLevel(level, failCause);
        }

        public static void FinishLevel(string level)
        {
            s_analytics.FinishLevel(level);
        }

        public static void CustomEvent(string eventId, string info)
        {
            s_analytics.CustomEvent(eventId, info);
        }
    }
}
