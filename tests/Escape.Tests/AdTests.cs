using UnityEngine;
using Xunit;

namespace Escape.Tests
{
    public class AdTests : EngineTest
    {
        [Fact]
        public void MainMenuAdShowsChartBoostOnceCached()
        {
            Make("tsChartBoost", null, null, typeof(tsChartBoost));
            Make("tsAdMob", null, null, typeof(tsAdMob));
            AdController ac = Make("AdController", null, g => g.GetComponent<AdController>().AdCDownloadStop = true, typeof(AdController)).GetComponent<AdController>();
            PlayerPrefs.SetInt("AdCDownloadStop", 1);
            ac.gameName = "Escape";
            EngineHost.Advance(3);
            Assert.True(AdController.chartBoostReady);
            ac.showAd("MainMenu");
            EngineHost.Advance(2);
            Assert.True(Logged("Chartboost: interstitial shown at Home Screen"));
        }
    }
}
