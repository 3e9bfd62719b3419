/*
 * Each click toggles an open state. The object's local Euler angles gain Rotate on opening and
 * lose it on closing, then OpenEvent is raised with the state, false and the object's name.
 */
using UnityEngine;
using UnityEngine.Events;

public class OpenItemRotateWithEvent : MonoBehaviour
{
    public Vector3 Rotate;

    private bool _opened;

    public static event UnityAction<bool, bool, string> OpenEvent;

    public void OnClick1()
    {
        _opened = !_opened;
        if (_opened)
        {
            transform.localEulerAngles += Rotate;
        }
        else
        {
            transform.localEulerAngles -= Rotate;
        }

        if (OpenEvent != null)
        {
            OpenEvent(_opened, false, name);
        }
    }
}
