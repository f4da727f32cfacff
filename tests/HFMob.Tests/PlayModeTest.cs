/*
 * Gives every test a relaunched game. Static engine and plug-in state is reset, a loader holding
 * this test's HFSettings is put under Resources, and standard output and error, where the Debug
 * stub writes, are captured. Tests advance time only through Frames or FramesUntil. Because all of
 * this state is static, test parallelization is turned off for the assembly.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using CALRONOR.Mob.Internal.Ads;
using CALRONOR.Mob.Internal.Analytics;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CALRONOR.Mob.Tests
{
    // Each test is a fresh launch of a game that has HFMob's settings under Resources.
    public abstract class PlayModeTest
    {
        /// <summary>
        /// Debug.Log writes here, and Logged searches it.
        /// </summary>
        protected readonly StringWriter output = new StringWriter();
        protected readonly StringWriter errors = new StringWriter();
        /// <summary>
        /// A new copy is made for each test, so a test can change its slots or flags before Init.
        /// </summary>
        protected readonly HFSettings settings = new HFSettings
        {
            AndroidAdSlots = new AdSlots { AdsAppId = "app", InterstitialAdId = "inter", FullscreenVideoAdId = "video", BannerAdId = "banner" },
            AndroidAnalytics = new AnalyticsConfig { vender = AnalyticsVendor.TalkingData, appId = "td-app", channel = "test" },
            allowNoInternet = true,
        };

        protected PlayModeTest()
        {
            // The reset happens before the console is redirected, so anything that destroyed
            // objects log goes to the earlier writers and not into this test's counts.
            Relaunch();
            // A checked version from an earlier test would survive Relaunch and skip the server
            // check, so it is deleted here.
            AdsServerConfig.DeleteCheckedVersion();
            Application.version = "1.0";
            Application.identifier = "com.example.game";
            Application.systemLanguage = SystemLanguage.English;
            HFMobLoader loader = ScriptableObject.CreateInstance<HFMobLoader>();
            loader.settings = settings;
            EngineHost.AddResource("HFMobLoader", loader);
            Console.SetOut(output);
            Console.SetError(errors);
        }

        // Ends the running game; what PlayerPrefs saved stays.
        protected static void Relaunch()
        {
            foreach (MonoBehaviour behaviour in EngineHost.s_live.ToArray())
            {
                UnityEngine.Object.Destroy(behaviour.gameObject);
            }
            // Clearing every public AdsEvents field drops the earlier launch's handlers, which
            // would otherwise still receive events.
            foreach (FieldInfo field in typeof(AdsEvents).GetFields())
            {
                field.SetValue(null, null);
            }
            // These private instances are cleared through reflection so that the next Init creates
            // them again.
            typeof(HFAds).GetField("s_nativeAds", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            typeof(HFAnalytics).GetField("s_analytics", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            HFAds.activeOnServer = true;
            HFAds.interstitial = null;
            HFAds.fullscreenVideo = null;
            HFAds.banner = null;
            // Offline tests set the time scale to 0 and the network to unreachable, and both would
            // otherwise carry into the next test.
            Time.timeScale = 1f;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        protected static void Frames(float seconds)
        {
            // This runs ceil(seconds × 4) frames of 0.25 s: 1 gives 4 frames, 0.25 gives 1 and
            // 4.75 gives 19.
            for (int i = 0; i < seconds * 4; i++)
            {
                EngineHost.Frame(0.25f);
            }
        }

        protected static void FramesUntil(Func<bool> done)
        {
            // This waits on work done on other threads: at most 1000 frames of 0.01 s, each with 5
            // ms of real sleep, so about 5 s in all. The caller must assert the condition itself
            // afterwards.
            for (int i = 0; i < 1000 && !done(); i++)
            {
                EngineHost.Frame(0.01f);
                Thread.Sleep(5);
            }
        }

        protected int Logged(string text)
        {
            // This counts literal, non-overlapping matches in all output since the constructor;
            // escaping keeps parentheses and dots literal.
            return Regex.Matches(output.ToString(), Regex.Escape(text)).Count;
        }
    }
}
