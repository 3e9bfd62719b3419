/*
 * Keypad digit button: a click sends its MyNum string through a static event, and an empty MyNum
 * only logs the object's name at start.
 */
using UnityEngine;
using UnityEngine.Events;

public class CodingButtonsNumbers : ButtonClickScript
{
    public string MyNum;

    public static event UnityAction<string> ClickNumbersEvent;

    void Start()
    {
        if (MyNum == string.Empty)
        {
            print("set numbers ! " + gameObject.name );
        }
    }

    public override void Click()
    {
        if (ClickNumbersEvent != null)
        {
            ClickNumbersEvent(MyNum);
        }
    }
}
