/*
 * Each test starts analytics alone with the TalkingData vendor from the shared settings. It then
 * checks the exact lines that the TalkingData stubs log, which carry every argument they were
 * given.
 */
using UnityEngine;
using Xunit;

namespace CALRONOR.Mob.Tests
{
    public class AnalyticsTests : PlayModeTest
    {
        [Fact]
        public void InitAnalyticsOnly_starts_TalkingData_for_this_device_and_records_the_start()
        {
            bool completed = false;
            HFMob.InitAnalyticsOnly(() => completed = true);
            // No frame runs here, so the callback has fired during InitAnalyticsOnly itself.
            Assert.True(completed);
            Assert.Equal(1, Logged("TalkingDataGA.OnStart(td-app, test)"));
            Assert.Equal(1, Logged("TDGAAccount.SetAccount(" + SystemInfo.deviceUniqueIdentifier + ")"));
            Assert.Equal(1, Logged("TalkingDataGA.OnEvent(app_started, null)"));
        }

        [Fact]
        public void Levels_reach_TalkingData_as_missions()
        {
            HFMob.InitAnalyticsOnly(null);
            HFAnalytics.StartLevel("level-1");
            HFAnalytics.FinishLevel("level-1");
            HFAnalytics.FailLevel("level-2", "timeout");
            Assert.Equal(1, Logged("TDGAMission.OnBegin(level-1)"));
            Assert.Equal(1, Logged("TDGAMission.OnCompleted(level-1)"));
            Assert.Equal(1, Logged("TDGAMission.OnFailed(level-2, timeout)"));
        }

        [Fact]
        public void A_custom_event_sends_its_info_keyed_by_its_id_or_no_data_without_info()
        {
            HFMob.InitAnalyticsOnly(null);
            HFAnalytics.CustomEvent("shop", "opened");
            // An empty info string sends null data instead of a one-entry dictionary.
            HFAnalytics.CustomEvent("quit", "");
            Assert.Equal(1, Logged("TalkingDataGA.OnEvent(shop, {shop: opened})"));
            Assert.Equal(1, Logged("TalkingDataGA.OnEvent(quit, null)"));
        }
    }
}
