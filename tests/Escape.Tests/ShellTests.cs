/*
 * Tests single components built with Make in an otherwise empty engine. Where scene loading
 * matters, the components are placed in scenes registered with EngineHost.AddScene, whose builders
 * run when that scene loads. Receiver stands on a named object and records the messages the
 * component under test sends it, and Shown reports which menu objects are active. Saved values are
 * written with PlayerPrefs or ObscuredPrefs before the component wakes when its behaviour depends
 * on them.
 */
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Escape.Tests
{
    // Records the messages it is sent.
    public class Receiver : MonoBehaviour
    {
        /// <summary>
        /// Keeps arrival order; the door result is stored as "code True" or "code False" so a whole
        /// sequence can be compared at once.
        /// </summary>
        public readonly List<string> Got = new List<string>();
        void fbButton() { Got.Add("fb"); }
        void twButton() { Got.Add("tw"); }
        void back() { Got.Add("back"); }
        void codeFromPrisonDoorDone(bool correct) { Got.Add("code " + correct); }
    }

    public class ShellTests : EngineTest
    {
        static string Shown()
        {
            // Find sees only active objects, so this lists the visible menus in fixed order, e.g.
            // "Stage" when only the stage menu is on.
            return string.Join(",", new[] { "Main", "Stage", "Mansion", "Horror" }.Where(n => GameObject.Find(n) != null));
        }

        [Fact]
        public void MenusShowOneAtATimeAndAMansionLevelLoadsItsScene()
        {
            MenuGUIController m = null;
            // The builder runs on load. The four menus each get their own object, while the
            // in-game menu, hint requester and purchase menu share a single "Other" object.
            EngineHost.AddScene("main", 0, () =>
            {
                new GameObject("FonLevelSelect");
                m = Make("MenuGUI", null, g =>
                {
                    var c = g.GetComponent<MenuGUIController>();
                    c.mainMenu = new GameObject("Main");
                    c.stageMenu = new GameObject("Stage");
                    c.levelMansionMenu = new GameObject("Mansion");
                    c.levelHorrorMenu = new GameObject("Horror");
                    c.inGameMenu = c.hintRequester = c.IAPMenu = new GameObject("Other");
                }, typeof(MenuGUIController)).GetComponent<MenuGUIController>();
            });
            // Build index 5 is what clicking item 3 in the mansion menu must end on.
            EngineHost.AddScene("Mansion-4", 5, () => { });
            SceneManager.LoadScene("main");
            // FonLevelSelect is destroyed as soon as "main" loads.
            Assert.Null(GameObject.Find("FonLevelSelect"));
            m.SendMessage("mmLevelSelect");
            Assert.Equal("Stage", Shown());
            m.SendMessage("stageMansion");
            Assert.Equal("Mansion", Shown());
            m.SendMessage("backFromLevelSelection");
            Assert.Equal("Stage", Shown());
            m.SendMessage("backFromStageMenu");
            Assert.Equal("Main", Shown());
            m.SendMessage("hideMenus");
            // After hideMenus, the hint requester is active once 0.6 seconds have passed.
            m.SendMessage("showHintRequester");
            EngineHost.Advance(0.6f);
            Assert.True(m.hintRequester.activeSelf);
            m.SendMessage("stageMansion");
            m.SendMessage("clicked", 3);
            Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);
        }

        [Theory]
        [InlineData(false, " - iPhone/iPad: http://bit.ly/ios , Android: https://play.google.com/store/apps/details?id=com.escape")]
        [InlineData(true, " , Amazon Store: https://www.amazon.com/gp/mas/dl/android?p=com.escape")]
        public void ShareCarriesTheGamesLinks(bool amazon, string links)
        {
            // Fields are set in setup, before the host wakes the component. isAmasonStore picks
            // which store links the share text carries.
            Make("GameFunctions", null, g =>
            {
                var f = g.GetComponent<GameFunctions>();
                f.bundleIdentifier = "com.escape";
                f.gameName = "Escape";
                f.bitlyIOS = "http://bit.ly/ios";
                f.isAmasonStore = amazon;
            }, typeof(GameFunctions));
            GameObject panel = Make("Panel-Social", null, g => g.GetComponent<Social>().sharePic = new Texture2D(), typeof(Social), typeof(SocialPanel));
            // Social gets 0.6 seconds to settle before "share" is sent, and the expected text must
            // appear whole in the log.
            EngineHost.Advance(0.6f);
            panel.SendMessage("share");
            Assert.Contains("Share: Can you escape 3D - New Cool Game: 'Escape'" + links, EngineHost.Log);
        }

        [Fact]
        public void SocialPanelOffersRatingToReturningPlayersAndSlidesIn()
        {
            var rate = new GameObject("Button-Rate");
            SocialPanel panel = Make("Panel-Social", null, g => g.GetComponent<SocialPanel>().rateBtn = rate, typeof(SocialPanel)).GetComponent<SocialPanel>();
            foreach (var (level, boot) in new[] { (5, 2), (6, 1) })
            {
                PlayerPrefs.SetInt("Level", level);
                PlayerPrefs.SetInt("boot", boot);
                panel.showHideSocial(false);
                Assert.False(rate.activeSelf);
            }
            // The slide is timed: 0.4 seconds after showHideSocial(true) x lies between -100 and
            // -40, and at 0.8 seconds it has reached 0.
            EngineHost.Advance(1);
            PlayerPrefs.SetInt("Level", 6);
            PlayerPrefs.SetInt("boot", 2);
            panel.showHideSocial(true);
            Assert.True(rate.activeSelf);
            EngineHost.Advance(0.4f);
            Assert.InRange(panel.transform.localPosition.x, -100, -40);
            EngineHost.Advance(0.4f);
            Assert.Equal(0, panel.transform.localPosition.x);
        }

        /// <summary>
        /// Builds one object per path segment, each parented to the last, the first one at the
        /// root. The UILabel goes on the leaf, so GameFunctions can find it by that path.
        /// </summary>
        static UILabel Label(string path)
        {
            Transform parent = null;
            foreach (string n in path.Split('/'))
            {
                var go = new GameObject(n);
                go.transform.SetParent(parent);
                parent = go.transform;
            }
            return parent.gameObject.AddComponent<UILabel>();
        }

        [Fact]
        public void PriceLabelsShowThePricesWithPlainSpaces()
        {
            UILabel two = Label("Panel-Purchase/Button-2Hints/Price/Label-Price");
            UILabel five = Label("Panel-Purchase/Button-5Hints/Price/Label-Price");
            // Both prices contain no-break spaces (U+00A0), and the labels must show ordinary
            // spaces in their place. The statics are set back afterwards because EngineTest does
            // not reset them.
            GameFunctions.price2Hints = "1,99\u00a0€";
            GameFunctions.price5Hints = "US$\u00a03.99\u00a0";
            Make("GameFunctions", null, null, typeof(GameFunctions)).SendMessage("setPriceLabels");
            GameFunctions.price2Hints = GameFunctions.price5Hints = "GET IT";
            Assert.Equal("1,99 €", two.text);
            Assert.Equal("US$ 3.99 ", five.text);
        }

        [Fact]
        public void ResetKeepsTheListedPrefsAndHintsAndDropsTheRest()
        {
            // Each kept key gets its own index as value, so both its survival and its value are
            // checked. A missing key maps to -1 and fails the equality.
            string[] kept = { "showInstructions", "socialPostCount", "AdCDownloadStop", "mEnable_AdC", "NotifyGift", "boot", "gamenewsshow" };
            for (int i = 0; i < kept.Length; i++) PlayerPrefs.SetInt(kept[i], i);
            PlayerPrefs.SetInt("Level", 9);
            ObscuredPrefs.SetInt("h", 4);
            Make("GameFunctions", null, null, typeof(GameFunctions)).SendMessage("resetPlayerPrefs");
            for (int i = 0; i < kept.Length; i++) Assert.Equal(i, PlayerPrefs.HasKey(kept[i]) ? PlayerPrefs.GetInt(kept[i]) : -1);
            // The hint count in ObscuredPrefs survives the reset while "Level" is removed.
            Assert.Equal(4, ObscuredPrefs.GetInt("h"));
            Assert.False(PlayerPrefs.HasKey("Level"));
        }

        [Fact]
        public void FreeHintAllowsThreeTriesPerNetwork()
        {
            // Twitter starts at 2 of 3 tries. Over four rounds: fb (1), tw (3), fb (2), tw
            // refused, fb (3), then both refused. This gives fb, tw, fb, fb and fhfb = 3.
            PlayerPrefs.SetInt("fhtw", 2);
            Receiver fb = Make("tsFacebook", null, null, typeof(Receiver)).GetComponent<Receiver>();
            GameObject hint = Make("FreeHint", null, null, typeof(FreeHint));
            for (int i = 0; i < 4; i++)
            {
                hint.SendMessage("fbButtonPurchase");
                hint.SendMessage("twButtonPurchase");
            }
            Assert.Equal(new[] { "fb", "tw", "fb", "fb" }, fb.Got);
            Assert.Equal(3, PlayerPrefs.GetInt("fhfb"));
        }

        [Theory]
        [InlineData(true, 0, true)]
        [InlineData(false, 0, false)]
        [InlineData(true, 1, false)]
        public void BackKeyQuitsOnTheFirstSceneElseCallsBack(bool quitOnLevel0, int scene, bool quits)
        {
            // Quitting happens only with quitOnLevel0 set and build index 0. In every other row,
            // Escape sends "back" to the menu exactly once.
            Receiver menu = null;
            EngineHost.AddScene("s", scene, () =>
            {
                menu = Make("Menu", null, null, typeof(Receiver)).GetComponent<Receiver>();
                Make("BackKey", null, g =>
                {
                    var k = g.GetComponent<AndroidBackKey>();
                    k.quitOnLevel0 = quitOnLevel0;
                    k.callGO = menu.gameObject;
                    k.callFunc = "back";
                }, typeof(AndroidBackKey));
            });
            // A frame runs before the key press to show that loading alone calls nothing.
            SceneManager.LoadScene(scene);
            EngineHost.RunFrame();
            Assert.Empty(menu.Got);
            EngineHost.PressKey(KeyCode.Escape);
            EngineHost.RunFrame();
            Assert.Equal(quits, Logged("Application.Quit"));
            Assert.Equal(quits ? 0 : 1, menu.Got.Count);
        }

        [Theory]
        [InlineData("FingerGestures", "_FingerGestureObj")]
        [InlineData("_FingerGestureObj", "!!FingerGestureObj")]
        [InlineData("!!FingerGestureObj", "FingerGestureObj")]
        public void FingerGesturesAreFoundInOrderAndRestored(string found, string other)
        {
            // `later` is created first, so a lookup that picked the oldest object would take it.
            // Each row pairs a name with the next one in the order FingerGestures,
            // _FingerGestureObj, !!FingerGestureObj, FingerGestureObj, and the earlier name must
            // win and be restored.
            GameObject later = new GameObject(other), first = new GameObject(found);
            var helper = Make("Helper", null, null, typeof(enableDisableFingerGestures)).GetComponent<enableDisableFingerGestures>();
            helper.disableFingerGestures();
            Assert.False(first.activeSelf);
            Assert.True(later.activeSelf);
            helper.enableFingerGestures();
            Assert.True(first.activeSelf);
        }

        [Fact]
        public void PrisonIntroMovesOutOfView()
        {
            // Only y moves to -5000; x and z keep their values.
            GameObject intro = Make("Panel-PrisonIntro", null, g => g.transform.localPosition = new Vector3(10, 20, 3), typeof(Prisonintro));
            intro.SendMessage("exitPrisonIntro");
            Assert.Equal(new Vector3(10, -5000, 3), intro.transform.localPosition);
        }

        [Fact]
        public void KeepMeKeepsTheFirstAcrossScenesAndDropsASecond()
        {
            // KeepMe renames its object to "!!Kept". Loading scene 1 again builds a fresh "Keep",
            // which is dropped, while the first copy stays the same instance.
            EngineHost.AddScene("s", 1, () => Make("Keep", null, g => g.GetComponent<KeepMe>().renameTo = "!!Kept", typeof(KeepMe)));
            SceneManager.LoadScene(1);
            GameObject kept = GameObject.Find("!!Kept");
            Assert.NotNull(kept);
            SceneManager.LoadScene(1);
            Assert.Same(kept, GameObject.Find("!!Kept"));
            Assert.Null(GameObject.Find("Keep"));
        }

        [Fact]
        public void PrisonDoorCodeReportsOffThenTheRightCode()
        {
            // The keypad is a child of the requester panel. Pressing "O" reports false, restores
            // finger gestures and removes the keypad without writing Gadget_number.
            var fingers = new GameObject("!!FingerGestureObj");
            Receiver gui = Make("!!initGUI", null, null, typeof(Receiver)).GetComponent<Receiver>();
            Make("Panel-RequesterCode", null, g => g.GetComponent<RequesterCode>().codePanel = YachtTests.Keypad(g.transform), typeof(RequesterCode));
            GameObject bridge = Make("CBridge", null, null, typeof(CBridge));
            bridge.SendMessage("openPrisonDoorCodePanel");
            Assert.False(fingers.activeSelf);
            YachtTests.Press("O");
            Assert.True(fingers.activeSelf);
            Assert.Null(GameObject.Find("Keypad"));
            Assert.False(PlayerPrefs.HasKey("Gadget_number"));
            // Reopening and entering 4829 reports true and sets Gadget_number to 15.
            bridge.SendMessage("openPrisonDoorCodePanel");
            YachtTests.Press("4829");
            Assert.Equal(new[] { "code False", "code True" }, gui.Got);
            Assert.Equal(15, PlayerPrefs.GetInt("Gadget_number"));
            Assert.True(fingers.activeSelf);
        }
    }
}
