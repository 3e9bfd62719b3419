/*
 * A button whose click only raises the static parameterless ClickEvent, when it has subscribers.
 */
using UnityEngine.Events;

public class TestItemsMenuOffButton : ButtonClickScript
{
    public static event UnityAction ClickEvent;
    public override void Click()
    {
        if (ClickEvent != null)
        {
            ClickEvent();
        }
    }
}
