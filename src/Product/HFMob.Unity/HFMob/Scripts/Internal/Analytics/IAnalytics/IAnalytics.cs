/*
 * The contract for each analytics backend; HFAnalytics calls it one to one, after Init.
 */
namespace CALRONOR.Mob.Internal.Analytics
{
    public interface IAnalytics
    {
        void Init(AnalyticsConfig config);
        void StartLevel(string level);
        void FailLevel(string level, string failCause);
        void FinishLevel(string level);
        void CustomEvent(string eventId, string info);
    }
}
