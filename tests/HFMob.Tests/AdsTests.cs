/*
 * Each test drives HFAds against the NativeAds stub, or fires AdsEvents delegates directly to play
 * the ad network's reports. The stub answers loads and shows on later frames. Results are read
 * from the ad objects' callbacks and from counts of lines logged since launch, so a count of two
 * loads means the ad loaded once more after its first load.
 */
using CALRONOR.Mob.Internal.Ads;
using UnityEngine;
using Xunit;

namespace CALRONOR.Mob.Tests
{
    public class AdsTests : PlayModeTest
    {
        [Fact]
        public void An_interstitial_loads_shows_completes_once_closed_and_loads_again()
        {
            HFMob.InitAdsOnly(null);
            // Frames(1) runs four frames of 0.25 s, which is enough for the stub's load answer to
            // arrive.
            Frames(1);
            Assert.True(HFAds.interstitial.IsLoaded());
            int completed = 0;
            HFAds.interstitial.OnCompleted = () => completed++;
            HFAds.interstitial.Show();
            // The frames leave room for the shown answer, for the closed answer that the stub
            // dispatches from inside it, and for the reload after the close.
            Frames(6);
            Assert.Equal(1, Logged("Interstitial for ad id inter displayed"));
            Assert.Equal(1, completed);
            Assert.Equal(2, Logged("Interstitial ad for ad id inter loaded"));
        }

        [Fact]
        public void A_fullscreen_video_loads_shows_completes_once_closed_and_loads_again()
        {
            HFMob.InitAdsOnly(null);
            Frames(1);
            Assert.True(HFAds.fullscreenVideo.IsLoaded());
            int completed = 0;
            HFAds.fullscreenVideo.OnCompleted = () => completed++;
            HFAds.fullscreenVideo.Show();
            // No display line is checked, because the stub answers a loaded video with a closed
            // event only, and that event is what completes it.
            Frames(1);
            Assert.Equal(1, completed);
            Assert.Equal(2, Logged("Fullscreen video ad for ad id video loaded"));
        }

        [Fact]
        public void A_banner_shows_at_a_position_and_reports_it_once()
        {
            HFMob.InitAdsOnly(null);
            int shown = 0;
            HFAds.banner.OnAdShown = () => shown++;
            // Both calls come before any frame, and the stub answers each DisplayBannerAd with its
            // own shown event, so a count of one means the two Shows are reported once.
            HFAds.banner.Show(BannerAdPosition.Top);
            HFAds.banner.Show(BannerAdPosition.Bottom);
            Frames(1);
            Assert.Equal(1, shown);
        }

        [Fact]
        public void An_interstitial_that_never_reports_being_shown_completes_after_5_seconds()
        {
            HFMob.InitAdsOnly(null);
            bool completed = false;
            HFAds.interstitial.OnCompleted = () => completed = true;
            // No frame has run yet, so the stub holds no loaded interstitial and answers a show
            // with no event at all; completion can come only from a timeout.
            HFAds.interstitial.Show();
            // 19 frames bring the time to 4.75 s, just short of 5 s, and two more frames reach
            // 5.25 s.
            Frames(4.75f);
            Assert.False(completed);
            Frames(0.5f);
            Assert.True(completed);
        }

        [Theory]
        [InlineData(NetworkReachability.ReachableViaLocalAreaNetwork, 3f)]
        [InlineData(NetworkReachability.NotReachable, 5f)]
        public void A_failed_load_is_reported_and_loads_again_after_a_wait(NetworkReachability reachability, float wait)
        {
            Application.internetReachability = reachability;
            HFMob.InitAdsOnly(null);
            int failed = 0;
            HFAds.interstitial.OnAdFailed = () => failed++;
            HFAds.fullscreenVideo.OnAdFailed = () => failed++;
            if (reachability == NetworkReachability.NotReachable)
            {
                // This one frame lets the stub answer both loads with its no-internet failure; the
                // network then comes back so the retry can load.
                EngineHost.Frame(0.25f);
                Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            }
            else
            {
                Frames(1);
                AdsEvents.OnInterstitialFailedEvent("inter", "no fill");
                AdsEvents.OnFullscreenVideoFailedToLoadEvent("video", "no fill");
            }
            Assert.Equal(2, failed);
            // With a wait of 3, this is 10 frames (2.5 s) after the failure and only the first
            // load is logged; the next second, ending at 3.5 s, must show the retry. Offline, the
            // earlier frame adds 0.25 s, giving 4.75 s and then 5.75 s in all around the 5 s wait.
            Frames(wait - 0.5f);
            Assert.Equal(1, Logged("Loading interstitial"));
            Assert.Equal(1, Logged("Loading fullscreen video"));
            Frames(1f);
            Assert.Equal(2, Logged("Loading interstitial"));
            Assert.Equal(2, Logged("Loading fullscreen video"));
        }

        [Fact]
        public void Expired_ads_load_again_clicks_are_reported_and_a_video_that_fails_to_play_completes()
        {
            HFMob.InitAdsOnly(null);
            int clicks = 0;
            HFAds.interstitial.OnAdClicked = () => clicks++;
            HFAds.banner.OnAdClicked = () => clicks++;
            bool completed = false;
            HFAds.fullscreenVideo.OnCompleted = () => completed = true;
            // The stub's video has not loaded yet, so the play is answered with a failure, and the
            // test expects that failure to complete the video.
            HFAds.fullscreenVideo.Show();
            AdsEvents.OnInterstitialExpiredEvent("inter");
            AdsEvents.OnFullscreenVideoExpiredEvent("video");
            AdsEvents.OnInterstitialClickedEvent("inter");
            AdsEvents.OnBannerClickedEvent("banner");
            Frames(1);
            Assert.True(completed);
            Assert.Equal(2, clicks);
            Assert.Equal(2, Logged("Loading interstitial"));
            // The interstitial count is its first load plus the one after expiry; the video has
            // one load more, and the failed play is the only other thing that happened to it.
            Assert.Equal(3, Logged("Loading fullscreen video"));
        }

        [Fact]
        public void A_destroyed_ad_hears_no_events_and_an_empty_slot_makes_no_ad()
        {
            // An empty id and a null id both leave that ad unmade.
            settings.AndroidAdSlots.FullscreenVideoAdId = "";
            settings.AndroidAdSlots.BannerAdId = null;
            HFMob.InitAdsOnly(null);
            Assert.Null(HFAds.fullscreenVideo);
            Assert.Null(HFAds.banner);
            // The interstitial is destroyed before any frame, so it must ignore the loaded answer
            // that the stub still dispatches.
            HFAds.interstitial.Destroy();
            Frames(1);
            Assert.False(HFAds.interstitial.IsLoaded());
        }
    }
}
