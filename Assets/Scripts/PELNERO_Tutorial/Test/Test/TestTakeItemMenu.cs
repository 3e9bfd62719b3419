/*
 * Builds a debug list with one button per _ItemNames value and shows or hides it. Start fills the
 * label array, then clones ButtonPref under ScrollMenu for each enum value, passing the value and
 * the label at the same index to TestButtonTakeItem.Init. The Menu panel is toggled by this
 * object's Button and by the static click events of TestButtonTakeItem and TestItemsMenuOffButton,
 * so clicking an item button also flips it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class TestTakeItemMenu : MonoBehaviour
{
    private Button _button;
    public GameObject Menu;
    public GameObject ButtonPref;
    public GameObject ScrollMenu;

    private string[] _namesArray;

    void OnEnable()
    {
        // OnEnable runs before Start, so the Button is fetched here for the listener.
        _button = GetComponent<Button>();
        _button.onClick.AddListener(Click);

        // Each of these events toggles rather than sets the panel, so one click from any source
        // flips it.
        TestButtonTakeItem.ClickEvent += MenuOnOff;
        TestItemsMenuOffButton.ClickEvent += MenuOnOff;
    }

    void OnDisable()
    {
        // RemoveAllListeners drops every listener added from script to this Button, not only
        // Click.
        _button.onClick.RemoveAllListeners();

        TestButtonTakeItem.ClickEvent -= MenuOnOff;
        TestItemsMenuOffButton.ClickEvent -= MenuOnOff;
    }
    
    void Start()
    {
        // InitNamesArray has to run first because InitMenu reads _namesArray.
        InitNamesArray();
        InitMenu();
        _button = GetComponent<Button>();
    }

    void InitMenu()
    {
        // Casting the loop index to _ItemNames assumes the enum values run 0, 1, 2 and so on
        // without gaps, matching array positions.
        var size = System.Enum.GetNames(typeof(_ItemNames)).Length;
        // Buttons for these five values are tinted red.
        var notTaken = new[]
        {
        _ItemNames.Yaht_oxigenTank,
        _ItemNames.Yaht_flippers,
        _ItemNames.Yaht_divingMask,
        _ItemNames.Yaht_rebreather,
        _ItemNames.Yaht_wetSuit,
        };

        for (int i = 0; i < size; i++)
        {
            var go = Instantiate(ButtonPref, Vector3.zero, Quaternion.identity) as GameObject;
            // A clone copies the template's active state, so it is switched on in case ButtonPref
            // is kept inactive.
            go.SetActive(true);
            go.transform.SetParent(ScrollMenu.transform);
            // Example: i = 3 passes (_ItemNames)3 and the fourth label, the one marked //3 in the
            // array. There must be at least as many labels as enum names, or indexing runs past
            // the end.
            go.GetComponent<TestButtonTakeItem>().Init((_ItemNames) i, _namesArray[i]);
            if (notTaken.Contains((_ItemNames) i))
            {
                go.GetComponent<Image>().color = Color.red;
            }

        }
    }

    public void Click()
    {
        MenuOnOff();
    }

    private void MenuOnOff()
    {
        Menu.SetActive(!Menu.activeSelf);
    }

    /// <summary>
    /// Labels are matched to enum values only by position; entries past the enum's size are never
    /// read.
    /// </summary>
    void InitNamesArray()
    {
        // Должно быть синхронизировано с _ItemNames
        _namesArray = new[] {
            "none_default",
            "knife to cut fish",
            "key tp fishong box",
            "Yaht_hook",//3
            "key ot exit Large badroom",
            " Yaht_magnet, used in hall",
            "key to doors in 3Hall",
            "Yaht_screwdriwer",//7
            "code Marie 070847",
            "Yaht_pin to open box in coorridor",
            "Yaht_keycard to open case in dining",
            "Yaht_powerCable to TV in dining",
            " tv Remote",//12
            "Yaht_scissors to get Yaht_net in pool",
            "Yaht_net",
            "tanning Oil",
            "key To Kitchen",//16
            "Yaht_zippo lighter ",
            "diving Mask",
            "Yaht_flippers",
            " key To Fridge in Kitchen",//20
            "Yaht_wax",
            "soup Pot",
            "Yaht_soupLadle",
            "key To Drawer On Kithcen",//24
            "knife to cut rope on pool",
            "Yaht_dagger",
            "Yaht_file to cut lock in party deck",
            "keyCard To CrewQuater",//28
            "box Cutter",
            "Yaht_hammer",
            "Yaht_scissors to get Yaht_ladder in CrewRoom",
            "Yaht_ladder in crew room",//32
            "key To CrewBathroom",
            "Yaht_rebreather",
            "bobby Pin opens drawer InCrewBath",
            "Yaht_towel stops water in crew bath",//36
            "Yaht_alkaSeltzer plunge water drain",
            "wood Wedge open wind",
            "key to open Suite ",
            "Yaht_locket ",//40
            "Yaht_keyHardShaped",
            "Yaht_crowbar, opens box in suite",
            "Yaht_keyToBridge",
            "Yaht_coffeMug",//44
            "filledCoffeMug",
            "Yaht_scredriwerInBridge",
            "Yaht_fuse",
            "Yaht_wrench (to drain in captiains bath)",//48
            "key To Captains Bathroom",
            "Yaht_hammerInCaptainsQuaters",
            "metal Yaht_bar",
            "Yaht_keyToPartyRoom",//52
            "Yaht_keyToCaptainLocker",
            "Yaht_flashlight",
            "Yaht_stackOfDollars",
            "Yaht_keyCardInPartyRoom",//56
            "Yaht_boltCutters",
            "Yaht_razor",
            "Yaht_silverKey",
            "Yaht_wetSuit",//60
            "Yaht_soap",
            "Yaht_blueKey",
            "Yaht_axe",
            "Yaht_motor",//64
            "Yaht_oxigenTank",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "Yaht_stoneInSeaFloor",
            "Yaht_fishingRod",
            "key to jet ",
            "Yaht_goldenRing",
            "Yaht_pictureOfMary",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken",
            "no taken"
    };

        // Only logs when the enum has more names than labels; it does not stop InitMenu from
        // running.
        if (System.Enum.GetNames(typeof(_ItemNames)).Length > _namesArray.Length)
        {
            print("!! Add names to test item menu !!");
        }
    }
}
