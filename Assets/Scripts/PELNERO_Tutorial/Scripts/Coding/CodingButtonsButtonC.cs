/*
 * Keypad clear button: a click raises a static event that CodingButtonsMainScript uses to erase
 * the entered code.
 */
using UnityEngine.Events;

public class CodingButtonsButtonC : ButtonClickScript
{

    public static event UnityAction ClickButtonCEvent;

    void Start()
    {
    }

    public override void Click()
    {
        if (ClickButtonCEvent != null)
        {
            ClickButtonCEvent();
        }
    }

}
