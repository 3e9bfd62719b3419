/*
 * Each click toggles an open state. The object shifts by Move in local position on opening and
 * back by Move on closing, then OpenItemEvent is raised with the state, false and the object's
 * name.
 */
using UnityEngine;
using UnityEngine.Events;

public class OpenItemMoveWithEvent : MonoBehaviour
{
    public Vector3 Move;

    private bool _opened;

    public static event UnityAction<bool, bool, string> OpenItemEvent;

    public void OnClick1()
    {
        _opened = !_opened;
        if (_opened)
        {
            transform.localPosition += Move;
        }
        else
        {
            transform.localPosition -= Move;
        }

        if (OpenItemEvent != null)
        {
            OpenItemEvent(_opened, false, name);
        }
    }
}
