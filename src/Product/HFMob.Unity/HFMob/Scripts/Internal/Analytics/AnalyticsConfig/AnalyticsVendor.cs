/*
 * The analytics backends that HFAnalytics.Init can pick; TalkingData is the only one.
 */
namespace CALRONOR.Mob.Internal.Analytics
{
    public enum AnalyticsVendor
    {
        TalkingData
    }
}
