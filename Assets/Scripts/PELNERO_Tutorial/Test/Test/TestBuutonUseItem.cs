/*
 * A button that Init fills with an item and a label text; its click raises the parameterless
 * ClickEvent, which carries neither of them.
 */
using UnityEngine.Events;
using UnityEngine.UI;

public class TestBuutonUseItem : ButtonClickScript
{
    public Text Label;

    private _ItemNames _item;

    public static event UnityAction ClickEvent;

    public void Init(_ItemNames item, string label)
    {
        _item = item;
        Label.text = label;
    }

    public override void Click()
    {
        if (ClickEvent != null)
        {
            ClickEvent();
        }
    }
}
