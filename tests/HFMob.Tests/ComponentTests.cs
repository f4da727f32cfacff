/*
 * The no-internet screen, RotateSelf and UnityThreadDispatcher are run inside the hosted frame
 * loop. Results are read from the live behaviours, from Time and from the captured error output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CALRONOR.Mob.Internal;
using CALRONOR.Mob.Internal.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace CALRONOR.Mob.Tests
{
    public class ComponentTests : PlayModeTest
    {
        [Theory]
        [InlineData(SystemLanguage.English, "Oops, looks like you have no internet.")]
        [InlineData(SystemLanguage.ChineseSimplified, "貌似你没有网络啊亲~")]
        [InlineData(SystemLanguage.ChineseTraditional, "貌似你沒有網路啊親~")]
        public void Going_offline_shows_the_screen_once_and_pauses_the_game_until_the_network_is_back(SystemLanguage language, string tips)
        {
            Application.systemLanguage = language;
            settings.allowNoInternet = false;
            // Behaviours on the prefab never run, so any UINoInternet found later in the loop is a
            // live copy of it.
            settings.noInternetUIPrefab = EngineHost.Prefab("UINoInternet");
            UINoInternet ui = settings.noInternetUIPrefab.AddComponent<UINoInternet>();
            ui.tips1 = settings.noInternetUIPrefab.AddComponent<Text>();
            ui.tips2 = settings.noInternetUIPrefab.AddComponent<Text>();
            HFMob.InitAdsOnly(null);
            Application.internetReachability = NetworkReachability.NotReachable;
            // There are four offline frames yet a single screen, so the screen is shown once and
            // not on every frame.
            Frames(1);
            Assert.Equal(tips, Assert.Single(Screens()).tips1.text);
            Assert.Equal(0f, Time.timeScale);
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            // One frame back online removes the screen and sets the time scale back to 1.
            Frames(0.25f);
            Assert.Empty(Screens());
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void No_screen_shows_when_the_game_allows_no_internet_or_has_no_prefab()
        {
            HFMob.InitAdsOnly(null);
            // allowNoInternet is true in the shared settings, so no checker is made.
            Assert.Empty(EngineHost.s_live.OfType<HFInternetCheck>());
            Relaunch();
            settings.allowNoInternet = false;
            HFMob.InitAdsOnly(null);
            Application.internetReachability = NetworkReachability.NotReachable;
            Frames(1);
            // The whole trimmed error output is compared, so this must be the only error logged.
            Assert.Equal("无网络连接的 UI 预设体为 null!", errors.ToString().Trim());
            Assert.Empty(Screens());
        }

        [Fact]
        public void RotateSelf_turns_about_its_axis_in_unscaled_time()
        {
            RotateSelf spinner = new GameObject("Spinner").AddComponent<RotateSelf>();
            spinner.rotateSpeed = 90f;
            spinner.rotateAngleIndex = 2;
            // A time scale of 0 makes deltaTime 0, so the 90° can come only from unscaled time:
            // four frames of 0.25 s at 90 °/s.
            Time.timeScale = 0f;
            Frames(1);
            Assert.Equal(90f, spinner.transform.eulerAngles.z);
            Assert.Equal(0f, spinner.transform.eulerAngles.x);
        }

        [Fact]
        public async Task Actions_dispatched_from_another_thread_run_in_order_on_the_next_frame_even_after_one_throws()
        {
            UnityThreadDispatcher.Init();
            List<int> threads = new List<int>();
            await Task.Run(() =>
            {
                UnityThreadDispatcher.DispatchInUnityThread(() => threads.Add(Environment.CurrentManagedThreadId));
                UnityThreadDispatcher.DispatchInUnityThread(() => throw new InvalidOperationException("dispatched failure"));
                UnityThreadDispatcher.DispatchInUnityThread(() => threads.Add(-1));
            });
            // This id is read after the await, on the thread that then runs the frame, so a match
            // shows the action ran there and not on the pool thread.
            int loopThread = Environment.CurrentManagedThreadId;
            Assert.Empty(threads);
            EngineHost.Frame(0.25f);
            // The throwing action between the other two neither stops the third nor escapes Frame;
            // it is logged to the error output.
            Assert.Equal(new[] { loopThread, -1 }, threads);
            Assert.Contains("dispatched failure", errors.ToString());
        }

        static IEnumerable<UINoInternet> Screens()
        {
            return EngineHost.s_live.OfType<UINoInternet>();
        }
    }
}
