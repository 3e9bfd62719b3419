/*
 * Button whose click calls the static ClickButtonOffEvent delegate when a handler is assigned.
 */
using UnityEngine;
using UnityEngine.Events;

public class CodingButtonsButtonOff : ButtonClickScript
{
    public static UnityAction ClickButtonOffEvent;
    public override void Click()
    {
        if (ClickButtonOffEvent != null)
        {
            ClickButtonOffEvent();
        }
    }
}
