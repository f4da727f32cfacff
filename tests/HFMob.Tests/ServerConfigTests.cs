/*
 * A real HttpListener runs on a free loopback port, answers every request with one fixed JSON
 * body, records each query, and has AdsServerConfig.SERVER_CONFIG_URL pointed at it. Init then
 * runs with UseConfigOnServer until its callback fires. The tests check whether an interstitial
 * was made and whether the version will be asked about again, a state that survives Relaunch.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using CALRONOR.Mob.Internal.Ads;
using UnityEngine;
using Xunit;

namespace CALRONOR.Mob.Tests
{
    // The game's config server is served here from 127.0.0.1.
    public class ServerConfigTests : PlayModeTest, IDisposable
    {
        readonly HttpListener _server = new HttpListener();
        /// <summary>
        /// The listener task writes to this under a lock, and the test reads it after Init
        /// completes.
        /// </summary>
        readonly List<string> _queries = new List<string>();

        [Fact]
        public void Ads_enabled_for_this_version_are_made_and_the_version_is_not_asked_again()
        {
            // Version 1.0 matches the Application.version that the base class sets.
            Serve("{\"status\":1,\"version\":\"1.0\",\"ads_enabled\":1}");
            InitWithServerConfig();
            Assert.NotNull(HFAds.interstitial);
            Relaunch();
            InitWithServerConfig();
            Assert.NotNull(HFAds.interstitial);
            // There is one query across two launches because the saved checked version stops the
            // second request; the query names the app identifier.
            Assert.Equal(new[] { "?app=com.example.game" }, _queries);
        }

        /// <summary>
        /// A matching version with ads_enabled 0 turns the ads off and marks the version checked,
        /// while a different version or status 0 leaves the ads on and the version unchecked.
        /// </summary>
        [Theory]
        [InlineData("{\"status\":1,\"version\":\"1.0\",\"ads_enabled\":0}", false, true)]
        [InlineData("{\"status\":1,\"version\":\"0.9\",\"ads_enabled\":0}", true, false)]
        [InlineData("{\"status\":0,\"version\":\"1.0\",\"ads_enabled\":0}", true, true)]
        public void The_servers_answer_decides_the_ads_and_whether_this_version_is_checked(string json, bool ads, bool asksAgain)
        {
            Serve(json);
            InitWithServerConfig();
            Assert.Equal(ads, HFAds.interstitial != null);
            Assert.Equal(asksAgain, AdsServerConfig.ShouldCheckServerConfig());
        }

        [Fact]
        public void A_failed_request_is_logged_and_the_ads_are_made()
        {
            // Nothing listens on the port just released, so the connection is refused.
            AdsServerConfig.SERVER_CONFIG_URL = "http://127.0.0.1:" + FreePort() + "/ads_config.json";
            InitWithServerConfig();
            Assert.Contains("refused", errors.ToString());
            Assert.NotNull(HFAds.interstitial);
        }

        [Fact]
        public void A_checked_version_is_asked_again_once_deleted_or_when_the_app_version_changes()
        {
            AdsServerConfig.SaveVersionAsChecked("1.0");
            Assert.False(AdsServerConfig.ShouldCheckServerConfig());
            Application.version = "1.1";
            Assert.True(AdsServerConfig.ShouldCheckServerConfig());
            AdsServerConfig.SaveVersionAsChecked("1.1");
            // Deleting clears even a checked version that matches the app's version.
            AdsServerConfig.DeleteCheckedVersion();
            Assert.True(AdsServerConfig.ShouldCheckServerConfig());
        }

        public void Dispose()
        {
            _server.Close();
        }

        void InitWithServerConfig()
        {
            settings.AndroidAdSlots.UseConfigOnServer = true;
            bool completed = false;
            HFMob.InitAdsOnly(() => completed = true);
            // The request runs off the frame thread, so frames run with real sleeps until the
            // callback fires.
            FramesUntil(() => completed);
            Assert.True(completed);
        }

        void Serve(string json)
        {
            string root = "http://127.0.0.1:" + FreePort() + "/";
            _server.Prefixes.Add(root);
            _server.Start();
            AdsServerConfig.SERVER_CONFIG_URL = root + "ads_config.json";
            // The loop has no exit of its own; it ends when Dispose closes the listener and the
            // pending GetContextAsync fails.
            Task.Run(async () =>
            {
                while (true)
                {
                    HttpListenerContext context = await _server.GetContextAsync();
                    lock (_queries)
                    {
                        _queries.Add(context.Request.Url.Query);
                    }
                    context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(json));
                    context.Response.Close();
                }
            });
        }

        static int FreePort()
        {
            // Port 0 lets the system pick a free loopback port; the listener stops at once,
            // leaving that port free for the caller.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
