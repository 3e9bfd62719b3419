/*
 * Each click toggles an open flag and raises OpenEvent with it, false and the object's name;
 * nothing moves.
 */
using UnityEngine;
using UnityEngine.Events;

public class OpenItemWithEvent : MonoBehaviour
{
    private bool _opened;

    public static event UnityAction<bool, bool, string> OpenEvent;

    public void OnClick1()
    {
        _opened = !_opened;

        if (OpenEvent != null)
        {
            OpenEvent(_opened, false, name);
        }
    }
}
