/*
 * Exercises the ad controller inside the simulated engine. Ads builds the scene's ad objects with
 * a receiver, optionally after storing a saved config or serving one from a temp folder made for
 * each test. Each test then advances the frame clock and checks prefs, controller fields, the
 * receiver's recorded messages and the log. Config builds a newer config by putting chosen
 * placements into a template where every placement is 0. Shown interstitials are counted from SDK
 * log lines, and timing checks bracket a deadline by advancing to just short of it and then past
 * it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Escape.Tests
{
    /// <summary>
    /// Receives the controller's messages and records them in arrival order: each placement given
    /// to adDoneFunction, and each update type given to updateFound as "update &lt;type&gt;".
    /// </summary>
    public class AdReceiver : MonoBehaviour
    {
        public readonly List<string> Got = new List<string>();

        /// <summary>
        /// These private methods still receive messages, because the engine's dispatch looks
        /// methods up by name at any visibility.
        /// </summary>
        void adDoneFunction(string placement) { Got.Add(placement); }
        void updateFound(string type) { Got.Add("update " + type); }
    }

    public class AdTests : EngineTest, IDisposable
    {
        const string CB = "Chartboost: interstitial shown";
        const string AdMob = "GoogleMobileAd: interstitial shown";
        readonly string _dir = Path.Combine(Path.GetTempPath(), "adtests-" + Guid.NewGuid().ToString("N"));
        List<string> _got;

        void IDisposable.Dispose()
        {
            // Removes the served files, then calls the inherited Dispose; an unqualified call
            // cannot reach this explicit implementation, so there is no recursion.
            if (Directory.Exists(_dir)) Directory.Delete(_dir, true);
            Dispose();
        }

        // A config newer than the default one, with these placements set (e.g. "MAINM:2CHART1").
        static string Config(params string[] placements)
        {
            // Tests replace "3.0" here to change the version, so no other "3.0" may appear in the
            // template.
            string text = "_||MYVER:3.0||SPLIT:0||OPGAM:0||MAINM:0||BETLV:0||INGAM:0||GAMOV:0||TIMED:0||";
            // Each placement replaces the entry named by its first five characters:
            // "TIMED:3CHART1" turns "TIMED:0" into "TIMED:3CHART1". A key missing from the
            // template leaves the text unchanged.
            foreach (string p in placements) text = text.Replace(p.Substring(0, 5) + ":0", p);
            return text;
        }

        void Serve(string store, string text)
        {
            Directory.CreateDirectory(Path.Combine(_dir, store));
            // The file lands at <temp dir>/<store>/Escape.txt, where store is android or amazon,
            // under the folder that Ads gives as configFileUrl.
            File.WriteAllText(Path.Combine(_dir, store, "Escape.txt"), text);
        }

        static int Count(string text) { return EngineHost.Log.Count(l => l.Contains(text)); }

        // The ad objects as the game's scene has them, started and cached; the config is read
        // from the temp folder only when download is true.
        AdController Ads(string saved = null, bool download = false, bool amazon = false)
        {
            Make("tsChartBoost", null, null, typeof(tsChartBoost));
            Make("tsAdMob", null, null, typeof(tsAdMob));
            GameObject target = Make("Receiver", null, null, typeof(AdReceiver));
            _got = target.GetComponent<AdReceiver>().Got;
            if (saved != null) PlayerPrefs.SetString("configText", saved);
            if (!download) PlayerPrefs.SetInt("AdCDownloadStop", 1);
            GameObject go = Make("AdController", null, g =>
            {
                AdController a = g.GetComponent<AdController>();
                a.gameName = "Escape";
                a.configFileUrl = "file://" + _dir;
                a.amazonStore = amazon;
                a.printDebug = true;
                // One receiver takes both the ad-done and the update messages, so _got mixes
                // placements with "update <type>" entries.
                a.adExitFuncTarget = a.newUpdateAvailableGO = target;
                a.newUpdateAvailableFunc = "updateFound";
            }, typeof(AdController));
            EngineHost.Advance(3);
            return go.GetComponent<AdController>();
        }

        [Fact]
        public void MainMenuAdShowsChartBoostOnceCached()
        {
            AdController ac = Ads();
            Assert.True(AdController.chartBoostReady);
            ac.showAd("MainMenu");
            EngineHost.Advance(2);
            Assert.True(Logged("Chartboost: interstitial shown at Home Screen"));
        }

        [Fact]
        public void DefaultConfigStandsWithoutDownload()
        {
            AdController ac = Ads();
            // The built-in config lists Chartboost then AdMob for the main menu, with weights 1
            // and 2, and lists AdMob first for timed ads.
            Assert.Equal(new[] { "CHART", "ADMBI" }, ac.adMainMenuAdNetwork);
            Assert.Equal(new[] { 1, 2 }, ac.adMainMenuWeight);
            Assert.Equal(new[] { "ADMBI", "CHART" }, ac.adTimedAdNetwork);
            Assert.False(Logged("www error"));
        }

        [Theory]
        [InlineData("3.0", "ADMOB", "MYVER:3.0")]
        [InlineData("1.0", "CHART", "MYVER:2.0")]
        public void SavedConfigIsAdoptedWhenNewerElseReplaced(string version, string network, string kept)
        {
            // At version 3.0 the saved ADMOB entry is expected to be adopted and kept. At 1.0 the
            // controller is expected to fall back to the built-in config, whose text carries
            // MYVER:2.0, and to overwrite the saved one.
            AdController ac = Ads(Config("MAINM:1ADMOB1").Replace("3.0", version));
            Assert.Equal(network, ac.adMainMenuAdNetwork[0]);
            Assert.Contains(kept, PlayerPrefs.GetString("configText"));
        }

        [Fact]
        public void DownloadedNewerConfigIsAdoptedSavedAndAnnouncesUpdate()
        {
            string text = Config("MAINM:1ADMOB1") + "APPVER:1.5||UPDATETYPE:x||COMND:STOPP||";
            Serve("android", text);
            AdController ac = Ads(download: true);
            Assert.Equal(new[] { "ADMOB" }, ac.adMainMenuAdNetwork);
            Assert.Equal(text, PlayerPrefs.GetString("configText"));
            Assert.True(ac.updateAvailable);
            Assert.Equal("x", ac.updateType);
            Assert.Equal(new[] { "update x" }, _got);
            // With download: true, Ads leaves AdCDownloadStop unset, so the key existing
            // afterwards is what the COMND:STOPP entry is expected to produce.
            Assert.True(PlayerPrefs.HasKey("AdCDownloadStop"));
        }

        [Fact]
        public void MissingConfigFileIsLoggedAndDefaultStands()
        {
            AdController ac = Ads(download: true);
            Assert.True(Logged("AdController www error"));
            Assert.Equal(new[] { "CHART", "ADMBI" }, ac.adMainMenuAdNetwork);
            Assert.False(ac.updateAvailable);
        }

        [Fact]
        public void AmazonStoreReadsItsOwnConfig()
        {
            Serve("android", Config("MAINM:1CHART1"));
            Serve("amazon", Config("MAINM:1ADMOB1"));
            AdController ac = Ads(download: true, amazon: true);
            Assert.Equal(new[] { "ADMOB" }, ac.adMainMenuAdNetwork);
        }

        [Theory]
        [InlineData(null, 300, AdMob)]
        [InlineData("TIMED:3CHART1", 180, CB)]
        public void TimedAdShowsOnItsNetworkAfterItsDelay(string timed, int delay, string shown)
        {
            Ads(timed == null ? null : Config(timed));
            // Advancing to 5 s before the delay and then 10 s more brackets the show within 5 s
            // either side of it, counted from the end of Ads. 300 s is the built-in timed delay
            // and 180 s is this config's.
            EngineHost.Advance(delay - 5);
            Assert.False(Logged(shown));
            EngineHost.Advance(10);
            Assert.Equal(1, Count(shown));
        }

        [Fact]
        public void MainMenuAdShowsOnItsShowAfterCall()
        {
            AdController ac = Ads(Config("MAINM:2CHART1"));
            // The expected tally after each call is 0, 1, 1: with this config only the second of
            // three calls shows an ad.
            for (int call = 1; call <= 3; call++)
            {
                ac.SendMessage("showAd", "MainMenu");
                EngineHost.Advance(2);
                Assert.Equal(call >= 2 ? 1 : 0, Count(CB));
            }
        }

        [Theory]
        [InlineData("BetweenLevels", "BETLV")]
        [InlineData("InGame", "INGAM")]
        [InlineData("GameOver", "GAMOV")]
        [InlineData("TIMED", "TIMED")]
        public void AdsKeepTheMinDelayBetweenThem(string placement, string key)
        {
            AdController ac = Ads(Config(key + ":1CHART1"));
            ac.SendMessage("showAd", placement);
            EngineHost.Advance(2);
            // A second show two seconds later is expected to be refused and logged.
            ac.SendMessage("showAd", placement);
            Assert.Equal(1, Count(CB));
            Assert.True(Logged("Min delay between Ads is not passed"));
            // After 240 s more the second show is expected to succeed, so the minimum delay lies
            // between 2 and 242 seconds.
            EngineHost.Advance(240);
            ac.SendMessage("showAd", placement);
            Assert.Equal(2, Count(CB));
        }

        [Fact]
        public void ExitFuncGetsThePlacementAfterTheAdDoneTimer()
        {
            AdController ac = Ads();
            ac.SendMessage("showAd", "MainMenu");
            // 4.8 s is 96 frames and 0.4 s is 8 more, so the receiver is expected to get the
            // placement once, between 4.8 and 5.2 s.
            EngineHost.Advance(4.8f);
            Assert.Empty(_got);
            EngineHost.Advance(0.4f);
            Assert.Equal(new[] { "MainMenu" }, _got);
            EngineHost.Advance(6);
            Assert.Single(_got);
        }

        [Fact]
        public void ClosedAdMobInterstitialEndsTheAdAndLoadsAnother()
        {
            AdController ac = Ads(Config("MAINM:1ADMBI1"));
            ac.SendMessage("showAd", "MainMenu");
            Assert.True(Logged(AdMob));
            Assert.False(AdController.adMobInterstitialsReady);
            // The closed callback comes on the next frame, ending the ad and starting a new load;
            // that load's answer comes one frame later.
            EngineHost.RunFrame();
            Assert.Equal(new[] { "MainMenu" }, _got);
            Assert.True(Logged("Trying to cache Admob Interstitial"));
            EngineHost.RunFrame();
            Assert.True(AdController.adMobInterstitialsReady);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void DisabledAdsShowNothing(bool disabledBefore)
        {
            // Storing 2 up front checks that a stored disable is honoured from the start.
            // Otherwise disableAds is sent after start and is expected to store 2 itself.
            if (disabledBefore) PlayerPrefs.SetInt("mEnable_AdC", 2);
            AdController ac = Ads();
            if (!disabledBefore) ac.SendMessage("disableAds");
            ac.SendMessage("showAd", "MainMenu");
            EngineHost.Advance(7);
            Assert.False(Logged(CB));
            Assert.Equal(2, PlayerPrefs.GetInt("mEnable_AdC"));
        }

        [Fact]
        public void NextSceneAdShowsOnceOnLoad()
        {
            AdController ac = Ads();
            ac.SendMessage("setShowAdOnNextSceneLoad", "MainMenu");
            Assert.False(Logged(CB));
            Make("AdOnLoad", null, null, typeof(showAdOnNextSceneLoad));
            EngineHost.Advance(2);
            Assert.Equal(1, Count(CB));
            Make("AdOnLoad2", null, null, typeof(showAdOnNextSceneLoad));
            EngineHost.Advance(2);
            Assert.Equal(1, Count(CB));
        }

        [Fact]
        public void BannerPlacementDrivesTheAdMobBanner()
        {
            AdController ac = Ads(Config("INGAM:1ADMOB1"));
            ac.SendMessage("showAd", "InGame");
            Assert.True(GoogleMobileAd.IsBannerVisible);
            ac.SendMessage("guiHideBanner");
            Assert.False(GoogleMobileAd.IsBannerVisible);
            Assert.True(GoogleMobileAd.HasBanner);
            ac.SendMessage("guiShowBanner");
            Assert.True(GoogleMobileAd.IsBannerVisible);
            ac.SendMessage("guiRemoveBanner");
            Assert.False(GoogleMobileAd.HasBanner);
            ac.SendMessage("guiShowBanner");
            Assert.False(GoogleMobileAd.IsBannerVisible);
        }

        [Fact]
        public void ChartBoostCachesAfterStartAndAgainAfterShowing()
        {
            GameObject cb = Make("tsChartBoost", null, null, typeof(tsChartBoost));
            // After 20 frames it is not ready, but after 2 more it is, so caching is expected to
            // finish between 1.0 and 1.1 s after the object is made.
            EngineHost.Advance(1);
            Assert.False(AdController.chartBoostReady);
            EngineHost.Advance(0.1f);
            Assert.True(AdController.chartBoostReady);
            cb.SendMessage("showChartBoost");
            EngineHost.Advance(1.1f);
            Assert.True(AdController.chartBoostReady);
            cb.SendMessage("showChartBoost");
            Assert.Equal(2, Count(CB));
        }

        [Theory]
        [InlineData(false, 0)]
        [InlineData(true, 3)]
        public void AdMobLoadsOrRetriesAtMostThreeTimes(bool noFill, int failures)
        {
            // With noFill every load fails on the next frame. The test expects exactly three
            // failures within one second, and none when loads succeed.
            GoogleMobileAd.noFill = noFill;
            Make("tsAdMob", null, null, typeof(tsAdMob));
            EngineHost.Advance(1);
            Assert.Equal(!noFill, AdController.adMobInterstitialsReady);
            Assert.Equal(failures, Count("OnInterstitialFailedLoading"));
        }
    }
}
