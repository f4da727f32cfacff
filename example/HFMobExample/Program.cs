// Plays the host: Unity's part, then a game that starts HFMob, shows its ads and records a level.
using CALRONOR.Mob;
using CALRONOR.Mob.Internal.Ads;
using CALRONOR.Mob.Internal.Analytics;
using CALRONOR.Mob.Internal.UI;
using UnityEngine;
using UnityEngine.UI;

Application.version = "1.0.0";
Application.identifier = "com.example.hfmobexample";

// Builds the no-internet screen in code, giving UINoInternet its three Text fields.
GameObject noInternetUI = EngineHost.Prefab("UINoInternet");
UINoInternet ui = noInternetUI.AddComponent<UINoInternet>();
ui.tips1 = noInternetUI.AddComponent<Text>();
ui.tips2 = noInternetUI.AddComponent<Text>();
ui.iosTips = noInternetUI.AddComponent<Text>();

HFMobLoader loader = ScriptableObject.CreateInstance<HFMobLoader>();
loader.settings = new HFSettings
{
    AndroidAdSlots = new AdSlots { AdsAppId = "example-app", InterstitialAdId = "interstitial-1", FullscreenVideoAdId = "video-1", BannerAdId = "banner-1" },
    AndroidAnalytics = new AnalyticsConfig { vender = AnalyticsVendor.TalkingData, appId = "EXAMPLE-TD-APP", channel = "example" },
    allowNoInternet = false,
    noInternetUIPrefab = noInternetUI,
};
// The loader and its settings are registered under the name HFMobLoader before HFMob.Init is
// called.
EngineHost.AddResource("HFMobLoader", loader);

bool inited = false;
HFMob.Init(() => inited = true);
// inited is tested first, so HFAds.interstitial is read only after CreateAds has assigned it and
// run the callback.
RunUntil(() => inited && HFAds.interstitial.IsLoaded() && HFAds.fullscreenVideo.IsLoaded());

// Each callback is set before its Show call, so a completion raised during Show is not missed.
bool interstitialDone = false, videoDone = false, bannerShown = false;
HFAds.interstitial.OnCompleted = () => interstitialDone = true;
HFAds.interstitial.Show();
RunUntil(() => interstitialDone);
HFAds.fullscreenVideo.OnCompleted = () => videoDone = true;
HFAds.fullscreenVideo.Show();
RunUntil(() => videoDone);
HFAds.banner.OnAdShown = () => bannerShown = true;
HFAds.banner.Show(BannerAdPosition.Bottom);
RunUntil(() => bannerShown);

HFAnalytics.StartLevel("level-1");
HFAnalytics.FinishLevel("level-1");
// Exit code 0 when the banner reported being shown, else 1.
return bannerShown ? 0 : 1;

static void RunUntil(System.Func<bool> done)
{
    // This runs at most 100 frames of 0.1 s, i.e. 10 simulated seconds. If done never turns true,
    // it just returns, and only the final banner check reports failure.
    for (int frame = 0; frame < 100 && !done(); frame++)
    {
        EngineHost.Frame(0.1f);
    }
}
