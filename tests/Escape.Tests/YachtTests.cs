/*
 * Tests camera turning, world clicks, the coding keypad, item events, fading canvases and the
 * yacht item menus. Keypad builds a CodingButtonsMainScript with twelve named child buttons, Press
 * clicks them through "Keypad/<key>" paths, and Open activates a pad expecting 4829. Cam creates a
 * camera tagged MainCamera plus the CameraMoveButton that turns it, then runs a frame.
 * EngineHost.Drag and Click feed input, and Tally collects instances in a static list that a test
 * clears before use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Escape.Tests
{
    // Notes every copy of the item button prefab as it wakes.
    public class Tally : MonoBehaviour
    {
        /// <summary>
        /// Static, so it outlives a test; the menu test clears it first.
        /// </summary>
        public static readonly List<GameObject> Made = new List<GameObject>();
        void Awake() { Made.Add(gameObject); }
    }

    public class YachtTests : EngineTest
    {
        // An inactive keypad: Text screen, buttons "0".."9", "C" (clear) and "O" (off).
        internal static CodingButtonsMainScript Keypad(Transform parent)
        {
            return Make("Keypad", parent, g =>
            {
                // Deactivated inside setup, so the pad stays off until a test or the game turns it
                // on.
                g.SetActive(false);
                g.GetComponent<CodingButtonsMainScript>().ScreenText = g.AddComponent<Text>();
                for (int i = 0; i < 12; i++)
                {
                    // Indexes 0 to 9 give digit buttons, 10 gives "C" and 11 gives "O". Press
                    // finds each button by this name.
                    var b = new GameObject("0123456789CO"[i].ToString());
                    b.transform.SetParent(g.transform);
                    b.AddComponent<Button>();
                    // A digit button's MyNum is its own one-character name.
                    if (i < 10) b.AddComponent<CodingButtonsNumbers>().MyNum = b.name;
                    else b.AddComponent(i == 10 ? typeof(CodingButtonsButtonC) : typeof(CodingButtonsButtonOff));
                }
            }, typeof(CodingButtonsMainScript)).GetComponent<CodingButtonsMainScript>();
        }

        internal static void Press(string keys)
        {
            // Find by path sees only active objects, so the keypad must be on and must be the only
            // "Keypad" found.
            foreach (char k in keys) GameObject.Find("Keypad/" + k).GetComponent<Button>().onClick.Invoke();
        }

        static CodingButtonsMainScript Open(UnityAction done)
        {
            // No parent keeps the pad at the root, where "Keypad/<key>" resolves.
            CodingButtonsMainScript pad = Keypad(null);
            pad.gameObject.SetActive(true);
            pad.SetCorrectCode("4829", done);
            return pad;
        }

        static Transform Cam()
        {
            // The MainCamera tag makes the camera Camera.main, and the frame lets both objects
            // wake before input arrives.
            Transform cam = Make("Main Camera", null, g => g.tag = "MainCamera", typeof(Camera), typeof(CameraMoving)).transform;
            Make("CameraMoveButton", null, null, typeof(CameraMoveButton));
            EngineHost.RunFrame();
            return cam;
        }

        [Fact]
        public void DragTurnsTheCameraUnlessKeypadOpenOrCoding()
        {
            Transform cam = Cam();
            CodingButtonsMainScript pad = Keypad(null);
            // A drag of (10, 5) turns the camera to (-1, 2, 0): 10 horizontal gives +2 about y,
            // and 5 vertical gives -1 about x.
            EngineHost.Drag(new Vector2(10, 5));
            Assert.Equal(new Vector3(-1, 2, 0), cam.localEulerAngles);
            // An active keypad or a set Coding flag blocks turning. Only the last drag applies,
            // doubling the angles to (-2, 4, 0).
            pad.gameObject.SetActive(true);
            EngineHost.Drag(new Vector2(10, 5));
            Assert.Equal(new Vector3(-1, 2, 0), cam.localEulerAngles);
            pad.gameObject.SetActive(false);
            CameraMoveButton.Coding = true;
            EngineHost.Drag(new Vector2(10, 5));
            Assert.Equal(new Vector3(-1, 2, 0), cam.localEulerAngles);
            CameraMoveButton.Coding = false;
            EngineHost.Drag(new Vector2(10, 5));
            Assert.Equal(new Vector3(-2, 4, 0), cam.localEulerAngles);
        }

        [Fact]
        public void ANewTouchTurnsTheCameraOnceTheFirstIsLifted()
        {
            Transform cam = Cam();
            var button = GameObject.Find("CameraMoveButton").GetComponent<CameraMoveButton>();
            foreach (int finger in new[] { 0, 1 })
            {
                // Each finger goes down, drags and lifts in turn. Both drags count, giving (-2, 4,
                // 0), so finger 1 is accepted once finger 0 has lifted.
                var touch = new UnityEngine.EventSystems.PointerEventData { pointerId = finger, delta = new Vector2(10, 5) };
                button.OnPointerDown(touch);
                button.OnDrag(touch);
                button.OnPointerUp(touch);
            }
            Assert.Equal(new Vector3(-2, 4, 0), cam.localEulerAngles);
        }

        [Fact]
        public void ClickNotDragOpensAnEventItemAndMovesToAScaleViewPoint()
        {
            Transform cam = Cam();
            // The door is tagged Events and the table Scale, at world x 100 and 300. The clicks at
            // screen (100, 100) and (300, 100) are expected to hit them after the drag.
            GameObject door = Make("Door", null, g =>
            {
                g.tag = "Events";
                g.transform.position = new Vector3(100, 100, 10);
                g.GetComponent<OpenItemRotateWithEvent>().Rotate = new Vector3(0, 90, 0);
            }, typeof(BoxCollider), typeof(OpenItemRotateWithEvent));
            var view = new GameObject("View");
            view.transform.position = new Vector3(5, 6, 7);
            Make("Table", null, g =>
            {
                g.tag = "Scale";
                g.transform.position = new Vector3(300, 100, 10);
                g.GetComponent<ScaleObjectController>().ScaleObject = view.transform;
            }, typeof(BoxCollider), typeof(ScaleObjectController));
            EngineHost.Drag(new Vector2(-540, -260));
            CameraMoveButton.Coding = true;
            // A click while Coding is set leaves the door at zero angles. Only a plain click
            // applies its Rotate of (0, 90, 0).
            EngineHost.Click(new Vector2(100, 100));
            Assert.Equal(Vector3.zero, door.transform.localEulerAngles);
            CameraMoveButton.Coding = false;
            EngineHost.Click(new Vector2(100, 100));
            Assert.Equal(new Vector3(0, 90, 0), door.transform.localEulerAngles);
            // Clicking the Scale object moves the camera to its ScaleObject's world position.
            EngineHost.Click(new Vector2(300, 100));
            Assert.Equal(view.transform.position, cam.position);
        }

        [Fact]
        public void WrongCodeSoundsLockedAndClearsAfterHalfASecond()
        {
            // SoundEvent is static, so the handler is removed right after the presses to keep it
            // out of later tests. The callback throws, so any opening fails the test.
            var sounds = new List<_SoundNames>();
            UnityAction<_SoundNames> heard = sounds.Add;
            CodingButtonsMainScript.SoundEvent += heard;
            CodingButtonsMainScript pad = Open(() => throw new Exception("opened"));
            Press("12345");
            CodingButtonsMainScript.SoundEvent -= heard;
            // Four digits fill the screen and a single DoorLocked sound plays. The screen clears
            // after more than 0.45 seconds and within one more frame.
            Assert.Equal("1234", pad.ScreenText.text);
            Assert.Equal(new[] { _SoundNames.DoorLocked }, sounds);
            EngineHost.Advance(0.45f);
            Assert.Equal("1234", pad.ScreenText.text);
            EngineHost.Advance(EngineHost.FrameTime);
            Assert.Equal("", pad.ScreenText.text);
        }

        [Fact]
        public void RightCodeAfterClearCallsBackAndKeypadGoesOff()
        {
            bool called = false;
            CodingButtonsMainScript pad = Open(() => called = true);
            // "C" empties the screen. Entering 4829 fires the callback and shows "Correct!", which
            // the trailing "C" does not clear.
            Press("48C");
            Assert.Equal("", pad.ScreenText.text);
            Press("4829C");
            Assert.True(called);
            Assert.Equal("Correct!", pad.ScreenText.text);
            // The pad turns off after more than 0.45 seconds and within one more frame.
            EngineHost.Advance(0.45f);
            Assert.True(pad.gameObject.activeSelf);
            EngineHost.Advance(EngineHost.FrameTime);
            Assert.False(pad.gameObject.activeSelf);
        }

        [Theory]
        [InlineData(typeof(OpenItemRotateWithEvent))]
        [InlineData(typeof(OpenItemWithEvent))]
        [InlineData(typeof(OpenItemMoveWithEvent))]
        public void OpenedItemTurnsOffTheColliderOfItsNamesake(Type item)
        {
            // The item shares its name, "Box", with one OffCollider object. Only that collider is
            // disabled; "Lid" keeps its own.
            GameObject box = Make("Box", null, null, item);
            BoxCollider same = Make("Box", null, null, typeof(BoxCollider), typeof(OffCollider)).GetComponent<BoxCollider>();
            BoxCollider other = Make("Lid", null, null, typeof(BoxCollider), typeof(OffCollider)).GetComponent<BoxCollider>();
            box.SendMessage("OnClick1");
            Assert.False(same.enabled);
            Assert.True(other.enabled);
        }

        [Fact]
        public void FiredObjectTogglesItsColliderOnOpeningButNotOnFastEvents()
        {
            // Opening the door disables the Fire collider. The event raised by reflection, with
            // true as its second argument and the door's name, leaves it off, and the next real
            // click turns it back on.
            BoxCollider fire = Make("Fire", null, null, typeof(BoxCollider), typeof(FiredObjectEventListener)).GetComponent<BoxCollider>();
            GameObject door = Make("Door", null, null, typeof(OpenItemRotateWithEvent));
            door.SendMessage("OnClick1");
            Assert.False(fire.enabled);
            // No script raises a fast event; raise one as a raiser would.
            var raise = (UnityAction<bool, bool, string>)typeof(OpenItemRotateWithEvent)
                .GetField("OpenEvent", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            raise(false, true, "Door");
            Assert.False(fire.enabled);
            door.SendMessage("OnClick1");
            Assert.True(fire.enabled);
        }

        [Theory]
        [InlineData(false, 2.5f)]
        [InlineData(true, 3.9f)]
        public void CanvasFadesInThenGoesOffAfterShowingTimeOrLaterForMoreItems(bool more, float offAt)
        {
            // With duration 1, alpha is part-way at 0.5 seconds and exactly 1 at 1.0 second.
            GameObject canvas = Make("Canvas", null, g => g.GetComponent<CanvasAlphaAppearing>().duration = 1, typeof(CanvasGroup), typeof(CanvasAlphaAppearing));
            CanvasGroup group = canvas.GetComponent<CanvasGroup>();
            EngineHost.Advance(0.5f);
            Assert.InRange(group.alpha, 0.1f, 0.9f);
            EngineHost.Advance(0.5f);
            Assert.Equal(1, group.alpha);
            // At 2.4 seconds MoreItem may be called. The next step reaches offAt - 0.05 (2.45 or
            // 3.85) with the canvas still on, and one more frame turns it off with alpha 0.
            EngineHost.Advance(1.4f);
            if (more) canvas.GetComponent<CanvasAlphaAppearing>().MoreItem();
            EngineHost.Advance(offAt - 2.45f);
            Assert.True(canvas.activeSelf);
            EngineHost.Advance(EngineHost.FrameTime);
            Assert.False(canvas.activeSelf);
            Assert.Equal(0, group.alpha);
        }

        [Theory]
        [InlineData(true, 0)]
        [InlineData(false, 25)]
        public void StartButtonLoadsTheSavedYachtSceneAfterASecond(bool saved, int index)
        {
            // A saved Yacht_Scene of 0 loads build index 0. Without it, the "Yacht" scene
            // registered at index 25 loads.
            if (saved) PlayerPrefs.SetInt("Yacht_Scene", 0);
            EngineHost.AddScene("Yacht", index, () => { });
            Make("Start", null, null, typeof(Button), typeof(StartButton)).GetComponent<Button>().onClick.Invoke();
            EngineHost.Advance(0.95f);
            // Before one second no scene is active, so the build index is -1.
            Assert.Equal(-1, SceneManager.GetActiveScene().buildIndex);
            EngineHost.Advance(EngineHost.FrameTime);
            Assert.Equal(index, SceneManager.GetActiveScene().buildIndex);
        }

        [Theory]
        [InlineData(typeof(TestTakeItemMenu), typeof(TestButtonTakeItem), typeof(TestItemsMenuOffButton), "Yaht_hook",
            "Yaht_divingMask Yaht_flippers Yaht_rebreather Yaht_wetSuit Yaht_oxigenTank")]
        [InlineData(typeof(TestUsedItemMenu), typeof(TestBuutonUseItem), typeof(TestUsedItemOffButton), "hook", "")]
        public void ItemMenuHasAButtonPerItemAndToggles(Type menu, Type button, Type off, string label3, string red)
        {
            // Made is static and would otherwise hold the buttons of an earlier row.
            Tally.Made.Clear();
            GameObject pref = Make("Item", null, g =>
            {
                g.SetActive(false);
                ((dynamic)g.GetComponent(button.Name)).Label = g.GetComponent<Text>();
            }, typeof(Button), typeof(Image), typeof(Text), button, typeof(Tally));
            GameObject list = new GameObject("List"), shown = new GameObject("Menu");
            Button offButton = Make("Off", null, null, typeof(Button), off).GetComponent<Button>();
            Button open = Make("Open", null, g =>
            {
                // The menu type comes from the row, so its fields are set through dynamic by
                // component name.
                dynamic m = g.GetComponent(menu.Name);
                m.Menu = shown;
                m.ButtonPref = pref;
                m.ScrollMenu = list;
            }, typeof(Button), menu).GetComponent<Button>();
            EngineHost.RunFrame();
            List<GameObject> made = Tally.Made;
            // The menu fills the list with 66 copies of the prefab, and copy 3's label depends on
            // the menu type.
            Assert.Equal(66, made.Count);
            Assert.All(made, b => Assert.Same(list.transform, b.transform.parent));
            Assert.Equal(label3, made[3].GetComponent<Text>().text);
            // Red buttons are named by casting their index to _ItemNames. In the take menu these
            // are the five diving items; the used menu has none.
            Assert.Equal(red, string.Join(" ", made.Where(b => b.GetComponent<Image>().color == Color.red).Select(b => (_ItemNames)made.IndexOf(b))));
            // Clicking an item hides the menu. The Off button's click turns it back on, and the
            // Open button's click turns it off again.
            made[7].GetComponent<Button>().onClick.Invoke();
            Assert.False(shown.activeSelf);
            offButton.onClick.Invoke();
            Assert.True(shown.activeSelf);
            open.onClick.Invoke();
            Assert.False(shown.activeSelf);
        }
    }
}
