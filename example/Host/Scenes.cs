/*
 * Builds each registered scene in code as a tree of named GameObjects with the components and
 * fields the game's scripts look up. The Obj, Add, Label and Button helpers create and parent
 * those objects. The scene builders run inside the host's scene load, so fields set here are in
 * place before the components wake. Whole objects that gameController later copies are built
 * through the same helpers and then handed to EngineHost.Prefab, which keeps them out of the scene
 * and across loads.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Escape.Host
{
    // The game's scenes, built in code with the objects that the scripts find and the prefabs that
    // gameController instantiates. No level content and no art: only what the scripts need.
    public static class Scenes
    {
        /// <summary>
        /// AddScene drops any scene with the same name or index first, so calling Register again
        /// replaces its entries. Indices 4 to 24 stay unregistered, and loading one only logs an
        /// error.
        /// </summary>
        public static void Register(string configFileUrl)
        {
            // The URL is captured by the lambda, so it reaches the AdController each time "main"
            // is built.
            EngineHost.AddScene("main", 0, () => Main(configFileUrl));
            EngineHost.AddScene("Level1", 1, Level);
            EngineHost.AddScene("Prison", 2, Prison);
            EngineHost.AddScene("MainAssetBundleLoader", 3, Loader);
            EngineHost.AddScene("Large_Bedroom", 25, YachtRoom);
        }

        /// <summary>
        /// A null parent leaves the object at the root. Only the local y is set; x and z stay 0.
        /// </summary>
        static GameObject Obj(string name, Transform parent = null, float y = 0)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent);
            go.transform.localPosition = new Vector3(0, y, 0);
            return go;
        }

        /// <summary>
        /// Every component gets its own new object, named as given.
        /// </summary>
        static T Add<T>(string name, Transform parent = null, float y = 0) where T : Component
        {
            return Obj(name, parent, y).AddComponent<T>();
        }

        static UILabel Label(string name, Transform parent, string text)
        {
            UILabel label = Add<UILabel>(name, parent);
            label.text = text;
            return label;
        }

        static void Main(string configFileUrl)
        {
            Obj("FonLevelSelect");
            // The name given here is "FingerGesturesPlugin"; renameTo is set to "FingerGestures".
            Add<KeepMe>("FingerGesturesPlugin").renameTo = "FingerGestures";
            Add<ComingSoon>("ComingSoon");
            Add<FanComingSoon>("FanComingSoon");
            Add<Test>("Test");
            AndroidBackKey back = Add<AndroidBackKey>("AndroidBackKey");
            back.quitOnLevel0 = true;
            gameController game = Add<gameController>("gameController");
            // Each prefab is built fully, child objects included, and then marked, so it never
            // takes part in the scene and survives scene loads.
            game.prefab_UIRoot = EngineHost.Prefab(UIRoot());
            game.prefab_AdC = EngineHost.Prefab(AdC(configFileUrl));
            game.prefab_Hints = EngineHost.Prefab(Obj("Hints"));
            // These components are added after the object was marked, and still belong to the
            // prefab, because the mark is on the object itself.
            game.prefab_Hints.AddComponent<Hints>();
            game.prefab_Hints.AddComponent<Purchaser>();
            game.prefab_Hints.AddComponent<DontDestroy>();
            game.prefab_GameFunctions = EngineHost.Prefab(Obj("GameFunctions"));
            GameFunctions functions = game.prefab_GameFunctions.AddComponent<GameFunctions>();
            functions.bundleIdentifier = "com.dormeza.escape";
            functions.gameName = "Can you escape 3D";
        }

        /// <summary>
        /// The ad object tree: a root with DontDestroy, an AdController child that gets the URL
        /// from Register with debug printing on, and the two network components as siblings.
        /// </summary>
        static GameObject AdC(string configFileUrl)
        {
            GameObject adc = Obj("AdC");
            adc.AddComponent<DontDestroy>();
            AdController ads = Add<AdController>("AdController", adc.transform);
            ads.gameName = "CanYouEscape3D";
            ads.configFileUrl = configFileUrl;
            ads.printDebug = true;
            Add<tsChartBoost>("tsChartBoost", adc.transform);
            Add<tsAdMob>("tsAdMob", adc.transform);
            return adc;
        }

        static GameObject UIRoot()
        {
            GameObject root = Obj("UIRoot");
            root.AddComponent<DontDestroy>();
            Transform ui = root.transform;
            Obj("Panel-loading", ui);
            Obj("GameNewsIcon", ui).AddComponent<UIWidget>();

            // This panel, the hints requester and the prison intro start at local y -5000, while
            // the other panels sit at 0.
            GameObject purchase = Obj("Panel-Purchase", ui, -5000);
            purchase.AddComponent<HintsAndPurchaseHandler>();
            foreach (string button in new[] { "Button-2Hints", "Button-5Hints" })
                Label("Label-Price", Obj("Price", Obj(button, purchase.transform).transform).transform, "GET IT");
            // The close button sits at local x 440, unlike its siblings at 0.
            Obj("Button-Close", purchase.transform).transform.localPosition = new Vector3(440, 0, 0);

            Add<HintsGUI>("Panel-Hints", ui);
            Add<FreeHint>("Panel-FreeHint", ui);
            GameObject requester = Obj("Panel-HintsRequester", ui, -5000);
            requester.AddComponent<HintsAndPurchaseHandler>();
            Label("Label-HintsRequester", requester.transform, "");
            Add<Prisonintro>("Panel-PrisonIntro", ui, -5000);

            SocialPanel social = Add<SocialPanel>("Panel-Social", ui);
            social.gameObject.AddComponent<Social>().sharePic = new Texture2D();
            social.rateBtn = Obj("Button-Rate", social.transform);

            YachtAd yacht = Add<YachtAd>("Panel-MainMenuYachtAds", ui);
            Transform y = yacht.transform;
            yacht.yachtBigAd = Obj("YachtBigAd", y);
            yacht.yachtBigAdNoClick = Obj("YachtBigAdNoClick", y);
            yacht.yachtMMAd = Obj("YachtMMAd", y);
            yacht.yachtPrice = Label("Label-YachtPrice", y, "GET IT");
            yacht.restorePurchasesBtn = Obj("Button-Restore", y);
            yacht.closeButton = Obj("Button-Close", y);
            yacht.playButton = Obj("Button-Play", y);
            yacht.promoMM = Obj("PromoMM", y);
            yacht.promoBig = Obj("PromoBig", y);
            yacht.promoPriceGO = Obj("PromoPrice", y);
            yacht.promoPrice = Label("Label-PromoPrice", yacht.promoPriceGO.transform, "GET IT");
            // Of the yacht panel's children, only YachtBigAd starts inactive.
            yacht.yachtBigAd.SetActive(false);

            RequesterCode code = Add<RequesterCode>("Panel-RequesterCode", ui);
            // The keypad is a child of this panel and starts inactive, as Keypad leaves it.
            code.codePanel = Keypad(code.transform);
            Obj("Panel-QuickMessage", ui);
            Obj("Panel-GameOver", ui);

            MenuGUIController menus = Add<MenuGUIController>("Panel-Menus", ui);
            menus.mainMenu = Obj("Menu-Main", menus.transform);
            // Button-More lives under Menu-Main and carries a FlurryEvent whose event name is
            // "mmMore".
            Add<FlurryEvent>("Button-More", menus.mainMenu.transform).eventName = "mmMore";
            menus.stageMenu = Obj("Menu-Stage", menus.transform);
            menus.levelMansionMenu = Obj("Menu-Mansion", menus.transform);
            menus.levelHorrorMenu = Obj("Menu-Horror", menus.transform);
            menus.inGameMenu = Obj("Menu-InGame", menus.transform);
            menus.hintRequester = Obj("Menu-HintRequester", menus.transform);
            menus.IAPMenu = Obj("Menu-IAP", menus.transform);
            return root;
        }

        // The code keypad: a screen, the digits 0-9, C and Off; closed until a code panel opens it.
        static CodingButtonsMainScript Keypad(Transform parent)
        {
            CodingButtonsMainScript keypad = Add<CodingButtonsMainScript>("Keypad", parent);
            keypad.ScreenText = Add<Text>("Screen", keypad.transform);
            for (int i = 0; i < 10; i++)
                Button<CodingButtonsNumbers>("Button-" + i, keypad.transform).MyNum = i.ToString();
            Button<CodingButtonsButtonC>("Button-C", keypad.transform);
            Button<CodingButtonsButtonOff>("Button-Off", keypad.transform);
            // It is deactivated after its keys are built, so no key is active in the hierarchy
            // when the build ends, and none is woken with the scene.
            keypad.gameObject.SetActive(false);
            return keypad;
        }

        /// <summary>
        /// Each key or menu button carries a UI Button next to T, which is what the "button"
        /// command invokes.
        /// </summary>
        static T Button<T>(string name, Transform parent) where T : Component
        {
            GameObject go = Obj(name, parent);
            go.AddComponent<Button>();
            return go.AddComponent<T>();
        }

        /// <summary>
        /// Objects of a level scene, built on each load of Level1.
        /// </summary>
        static void Level()
        {
            Obj("_GUI");
            Obj("_FingerGestureObj");
            Obj("CBridge").AddComponent<CBridge>();
            AndroidBackKey back = Add<AndroidBackKey>("AndroidBackKey");
            // The lookup runs while the scene is built. It finds the menus only if an active
            // "Panel-Menus" exists at that moment; otherwise callGO stays null.
            back.callGO = GameObject.Find("Panel-Menus");
            back.callFunc = "showInGameMenu";
            Add<enableDisableFingerGestures>("FingerGesturesSwitch");
            Add<showAdOnNextSceneLoad>("ShowAdOnNextSceneLoad");
        }

        static void Prison()
        {
            Obj("!!initGUI");
            Obj("!!FingerGestureObj");
            // The Prison scene has only named markers, plus a CBridge component on its own object.
            Obj("CBridge").AddComponent<CBridge>();
        }

        static void Loader()
        {
            // The loader scene holds one root object with a Button and a StartButton.
            Button<StartButton>("StartButton", null);
        }

        // The yacht room: the camera, the full-screen camera control, a keypad, the test item
        // menus, a fading message, a fire, the map's move switches, and in front of the camera
        // a cabinet at the screen's centre, a drawer left of it, a box right of it, a porthole
        // above it (a view point for the camera) and the fire below it.
        static void YachtRoom()
        {
            GameObject cam = Obj("MainCamera");
            // Given the MainCamera tag, the tag Unity's Camera.main looks for.
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            // The item display point is a child of the camera, so it moves with it.
            cam.AddComponent<CameraMoving>().ShowItemPosition = Obj("ShowItemPosition", cam.transform).transform;
            Add<CameraMoveButton>("CameraMoveButton", Obj("Controls").AddComponent<Controls>().transform);
            // A root keypad, inactive, like the one under Panel-RequesterCode.
            Keypad(null);

            // With the host's 1280 by 720 screen, 640 is the horizontal centre; the cabinet turns
            // 90 degrees about y, and the drawer slides 60 back along z.
            Opening<OpenItemRotateWithEvent>("Cabinet", 640).Rotate = new Vector3(0, 90, 0);
            Opening<OpenItemMoveWithEvent>("Drawer", 320).Move = new Vector3(0, 0, -60);
            Opening<OpenItemWithEvent>("Box", 960);
            Transform view = Obj("ViewPoint-Porthole").transform;
            view.localPosition = new Vector3(640, 500, -100);
            // The porthole view point sits at (640, 500, -100), tilted 20 degrees about x; the
            // Porthole item points at it.
            view.localEulerAngles = new Vector3(20, 0, 0);
            Item("Porthole", "Scale", 640, 600).AddComponent<ScaleObjectController>().ScaleObject = view;
            Item("Fire", "Untagged", 640, 120).AddComponent<FiredObjectEventListener>();
            // The CanvasGroup gives the message an alpha, which "show" prints.
            Add<CanvasAlphaAppearing>("Canvas-Message").gameObject.AddComponent<CanvasGroup>();
            Add<MapDisableMoveScript>("Map-DisableMove");
            Add<MapEnableMoveScript>("Map-EnableMove");

            TestTakeItemMenu take = Button<TestTakeItemMenu>("TestTakeItemMenu", null);
            // The out argument writes the scroll object straight into the menu's ScrollMenu field.
            take.Menu = ItemMenu<TestItemsMenuOffButton>(take.transform, out take.ScrollMenu);
            TestButtonTakeItem takeItem = Button<TestButtonTakeItem>("TakeItem", null);
            takeItem.Label = ItemLabel(takeItem.gameObject);
            // The take button is built as a root object and then made a prefab, so only the copies
            // the menu makes appear in the scene.
            take.ButtonPref = EngineHost.Prefab(takeItem.gameObject);

            TestUsedItemMenu use = Button<TestUsedItemMenu>("TestUsedItemMenu", null);
            use.Menu = ItemMenu<TestUsedItemOffButton>(use.transform, out use.ScrollMenu);
            TestBuutonUseItem useItem = Button<TestBuutonUseItem>("UseItem", null);
            useItem.Label = ItemLabel(useItem.gameObject);
            use.ButtonPref = EngineHost.Prefab(useItem.gameObject);
        }

        // An object in front of the camera at a screen point, with a box collider.
        static GameObject Item(string name, string tag, float x, float y)
        {
            GameObject item = Obj(name);
            item.tag = tag;
            // The depth is always 10. The collider is 200 by 200 by 1 in local units around the
            // object's position.
            item.transform.localPosition = new Vector3(x, y, 10);
            item.AddComponent<BoxCollider>().size = new Vector3(200, 200, 1);
            return item;
        }

        // An item that opens on a tap, in the row at the screen's middle height; once open, its
        // collider goes off.
        static T Opening<T>(string name, float x) where T : Component
        {
            // Tagged "Events", at y 360, half the 720-pixel screen height.
            GameObject item = Item(name, "Events", x, 360);
            item.AddComponent<OffCollider>();
            return item.AddComponent<T>();
        }

        // A test item menu, closed: its scroll list and its Off button.
        static GameObject ItemMenu<TOff>(Transform parent, out GameObject scroll) where TOff : Component
        {
            // The menu is named after its parent, for example "TestTakeItemMenu-Menu", and is
            // deactivated only once its children exist.
            GameObject menu = Obj(parent.name + "-Menu", parent);
            scroll = Obj("Scroll", menu.transform);
            Button<TOff>("Button-Off", menu.transform);
            menu.SetActive(false);
            return menu;
        }

        static Text ItemLabel(GameObject item)
        {
            // The button gets an Image, and its text sits on a child named "Label".
            item.AddComponent<Image>();
            return Add<Text>("Label", item.transform);
        }
    }
}
