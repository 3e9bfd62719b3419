/*
 * Plays the example's scenes through EngineHost. Start seeds prefs and loads "main", and Load
 * switches to a level scene and attaches a LevelGUI that records what the game sends to that
 * level's GUI object. Y, Label and Send read a panel's local y, read a label's text and deliver a
 * message followed by one frame. A local y of 0 means a panel is shown and -5000 means it is
 * hidden. Hint counts are read from ObscuredPrefs under "h", not from PlayerPrefs.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Escape.Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Escape.Tests
{
    // Hints, purchases, the yacht offer and the scene bootstrap, through the example's scenes.
    public class HintTests : EngineTest
    {
        /// <summary>
        /// Takes the two messages the game sends a level's GUI. doorOpened stays null until a code
        /// result arrives, so a test can tell "never reported" from "reported false".
        /// </summary>
        class LevelGUI : MonoBehaviour
        {
            public int hintsShown;
            public bool? doorOpened;
            void tsShowHint() { hintsShown++; }
            void codeFromDoorDone(bool correct) { doorOpened = correct; }
        }

        /// <summary>
        /// The default of -1 leaves "h" unset so the game's own starting count applies, while 0 or
        /// more is written before the scene loads. Both prefs are set before LoadScene so the
        /// bootstrap reads them when it wakes. Advancing two seconds lets its timed steps finish
        /// before any assertion.
        /// </summary>
        static void Start(int hints = -1)
        {
            PlayerPrefs.SetInt("AdCDownloadStop", 1);
            if (hints >= 0) ObscuredPrefs.SetInt("h", hints);
            Scenes.Register("file:///nonexistent");
            SceneManager.LoadScene("main");
            EngineHost.Advance(2);
        }

        /// <summary>
        /// The frame after LoadScene wakes the scene's objects before the GUI object is looked up.
        /// If the name is missing, Find returns null and AddComponent throws.
        /// </summary>
        static LevelGUI Load(string scene, string gui)
        {
            SceneManager.LoadScene(scene);
            EngineHost.RunFrame();
            return GameObject.Find(gui).AddComponent<LevelGUI>();
        }

        static float Y(string name) { return GameObject.Find(name).transform.localPosition.y; }
        static string Label(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }
        /// <summary>
        /// The frame after the message gives work started by the handler one step before the test
        /// asserts.
        /// </summary>
        static void Send(string name, string message) { GameObject.Find(name).SendMessage(message); EngineHost.RunFrame(); }

        [Fact]
        public void HelperWithoutHintsOpensThePurchasePanel()
        {
            // With no hints saved, the helper opens the purchase panel and leaves the requester
            // hidden.
            Start();
            Send("Panel-Hints", "helperClicked");
            Assert.Equal(0, Y("Panel-Purchase"));
            Assert.Equal(-5000, Y("Panel-HintsRequester"));
        }

        [Fact]
        public void TheHintHelperShowsWhenAsked()
        {
            Start();
            Assert.Equal(-5000, Y("Panel-Hints"));
            // The message goes to the Hints object rather than to the panel, and the panel's
            // position is checked after a frame.
            GameObject.Find("Hints").SendMessage("showHideHelper", true);
            EngineHost.RunFrame();
            Assert.Equal(0, Y("Panel-Hints"));
        }

        [Fact]
        public void UsingAHintShowsItInTheLevelAndSavesTheCount()
        {
            // Two hints seeded: the requester uses the plural wording, and after "yes" the count
            // drops to 1 and the level shows one hint.
            Start(2);
            LevelGUI gui = Load("Level1", "_GUI");
            Send("Panel-Hints", "helperClicked");
            Assert.Equal(0, Y("Panel-HintsRequester"));
            Assert.Equal("You have 2 hints\nDo you\nwant to use one now?", Label("Label-HintsRequester"));
            Assert.False(GameObject.Find("_FingerGestureObj") != null);
            Send("Panel-HintsRequester", "hintsRequesterYes");
            Assert.Equal(1, gui.hintsShown);
            Assert.Equal(1, ObscuredPrefs.GetInt("h"));
            Assert.Equal(-5000, Y("Panel-HintsRequester"));
            Assert.True(GameObject.Find("_FingerGestureObj") != null);
            Send("Panel-Hints", "helperClicked");
            // With one hint left the wording switches to the singular form.
            Assert.Equal("You have one hint\nDo you\nwant to use it now?", Label("Label-HintsRequester"));
        }

        [Fact]
        public void PrisonGivesOneFreeHintAndTheSameHintAgainIsFree()
        {
            // prisonIntro is sent twice but the count ends at 1, so the free hint is granted once.
            // After using it (1 to 0), asking again shows the same hint a second time without
            // opening the purchase panel.
            Start();
            LevelGUI gui = Load("Prison", "!!initGUI");
            Send("Hints", "prisonIntro");
            Send("Hints", "prisonIntro");
            Assert.Equal(1, ObscuredPrefs.GetInt("h"));
            Send("Panel-Hints", "helperClicked");
            Send("Panel-HintsRequester", "hintsRequesterYes");
            Send("Panel-Hints", "helperClicked");
            Assert.Equal(2, gui.hintsShown);
            Assert.Equal(0, ObscuredPrefs.GetInt("h"));
            Assert.Equal(-5000, Y("Panel-Purchase"));
        }

        [Fact]
        public void BuyingHintsAddsThemOnlyWhenPaid()
        {
            Start();
            // While the store does not answer paid, a purchase adds nothing and mEnable_AdC is
            // never written.
            Send("Hints", "hints5");
            Assert.Equal(0, ObscuredPrefs.GetInt("h"));
            Assert.False(PlayerPrefs.HasKey("mEnable_AdC"));
            BillingStore.answerPaid = true;
            // Once paid, 5 + 2 gives 7 hints, mEnable_AdC becomes 2, the AdController's
            // masterEnable turns off, and the requester replaces the purchase panel.
            Send("Hints", "hints5");
            Send("Hints", "hints2");
            Assert.Equal(7, ObscuredPrefs.GetInt("h"));
            Assert.Equal(2, PlayerPrefs.GetInt("mEnable_AdC"));
            Assert.False(GameObject.Find("AdController").GetComponent<AdController>().masterEnable);
            Assert.Equal(0, Y("Panel-HintsRequester"));
            Assert.Equal(-5000, Y("Panel-Purchase"));
        }

        [Fact]
        public void TheYachtIsPlayableOnlyOncePaid()
        {
            Start();
            // Before payment Button-Play is absent. After payment it exists and "size" holds 1280
            // * 720 + 1000 = 922600.
            Send("Panel-MainMenuYachtAds", "getIt");
            Assert.Null(GameObject.Find("Button-Play"));
            BillingStore.answerPaid = true;
            Send("Panel-MainMenuYachtAds", "getIt");
            Assert.NotNull(GameObject.Find("Button-Play"));
            Assert.Equal(1280 * 720 + 1000, ObscuredPrefs.GetInt("size"));
            // showBigAd leaves "main" for MainAssetBundleLoader, and UIRoot does not survive the
            // switch.
            Send("Panel-MainMenuYachtAds", "showBigAd");
            Assert.Equal("MainAssetBundleLoader", SceneManager.GetActiveScene().name);
            Assert.Null(GameObject.Find("UIRoot"));
        }

        [Fact]
        public void PrisonGameOverWithoutTheYachtOpensTheBigAd()
        {
            Start();
            // The big ad appears at once, but YachtBigAdNoClick only exists after one second, when
            // the ad has reached full scale.
            Send("Panel-MainMenuYachtAds", "prisonGameOver");
            Assert.NotNull(GameObject.Find("YachtBigAd"));
            Assert.Null(GameObject.Find("YachtBigAdNoClick"));
            EngineHost.Advance(1);
            Assert.Equal(Vector3.one, GameObject.Find("YachtBigAd").transform.localScale);
            Assert.NotNull(GameObject.Find("YachtBigAdNoClick"));
        }

        [Fact]
        public void TheRightDoorCodeOnTheKeypadOpensTheDoor()
        {
            Start();
            LevelGUI gui = Load("Level1", "_GUI");
            // Opening the code panel switches finger gestures off. Clicking 4, 8, 2, 9 reports
            // true through codeFromDoorDone and turns them back on at once, and the keypad is gone
            // a second later.
            GameObject.Find("CBridge").SendMessage("openDoorCodePanel", "4829");
            Assert.Null(GameObject.Find("_FingerGestureObj"));
            foreach (char digit in "4829") GameObject.Find("Keypad/Button-" + digit).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            Assert.True(gui.doorOpened);
            Assert.NotNull(GameObject.Find("_FingerGestureObj"));
            EngineHost.Advance(1);
            Assert.Null(GameObject.Find("Keypad"));
        }

        [Fact]
        public void LoadingMainAgainKeepsOneOfEachAndShowsTheMainMenuAd()
        {
            // At 1024x768 the purchase close button sits at x = 390, and the loading panel starts
            // hidden.
            EngineHost.SetScreen(1024, 768);
            Start();
            Assert.Equal(390, GameObject.Find("Panel-Purchase/Button-Close").transform.localPosition.x);
            Assert.Equal(-5000, Y("Panel-loading"));
            // Loading "main" a second time logs the main-menu interstitial.
            SceneManager.LoadScene("main");
            EngineHost.Advance(1);
            Assert.True(Logged("Chartboost: interstitial shown"));
            foreach (string name in new[] { "UIRoot", "AdC", "GameFunctions", "Hints" })
            {
                // Each object is destroyed once and must then be unfindable. A second copy with
                // the same name would still be found, so this checks that only one of each
                // survived the reload.
                Object.Destroy(GameObject.Find(name));
                Assert.Null(GameObject.Find(name));
            }
        }
    }
}
