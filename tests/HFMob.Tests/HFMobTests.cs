/*
 * Full Init is checked against the shared settings: it completes after frames, starts analytics
 * and makes all three ads. It also throws when Resources lacks the loader or the loader lacks
 * settings.
 */
using System;
using UnityEngine;
using Xunit;

namespace CALRONOR.Mob.Tests
{
    public class HFMobTests : PlayModeTest
    {
        [Fact]
        public void Init_completes_once_with_analytics_started_and_the_configured_ads_loaded()
        {
            int completed = 0;
            HFMob.Init(() => completed++);
            // A second of frames lets the ad loads answer before the completion count is read.
            Frames(1);
            Assert.Equal(1, completed);
            Assert.True(HFAnalytics.IsInited());
            Assert.Equal(1, Logged("TalkingDataGA.OnEvent(app_started, null)"));
            Assert.True(HFAds.interstitial.IsLoaded());
            Assert.True(HFAds.fullscreenVideo.IsLoaded());
            Assert.NotNull(HFAds.banner);
        }

        [Fact]
        public void Init_throws_when_the_settings_are_missing()
        {
            // A null asset replaces the loader, and Resources.Load then returns null.
            EngineHost.AddResource("HFMobLoader", null);
            Assert.Equal("Resources 加载 hfSettingsLoader 失败！", Assert.Throws<Exception>(() => HFMob.Init(null)).Message);
            EngineHost.AddResource("HFMobLoader", ScriptableObject.CreateInstance<HFMobLoader>());
            Assert.Equal("HFSettings is null!", Assert.Throws<Exception>(() => HFMob.Init(null)).Message);
        }
    }
}
