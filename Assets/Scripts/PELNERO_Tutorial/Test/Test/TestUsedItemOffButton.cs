/*
 * Close button for the used-item list: a click invokes ClickAction, which TestUsedItemMenu uses to
 * toggle its menu.
 */
using UnityEngine.Events;

public class TestUsedItemOffButton : ButtonClickScript
{
    public static UnityAction ClickAction;
    public override void Click()
    {
        if (ClickAction != null)
        {
            ClickAction();
        }
    }
}
