using UnityEngine;

public class OffCollider : MonoBehaviour
{
    void OnEnable()
    {
        OpenItemRotateWithEvent.OpenEvent += OpenItemRotateWithEventOnOpenEvent;

        OpenItemWithEvent.OpenEvent += OpenItemRotateWithEventOnOpenEvent;

        OpenItemMoveWithEvent.OpenItemEvent += OpenItemRotateWithEventOnOpenEvent;
    }

    void OnDisable()
    {
        OpenItemRotateWithEvent.OpenEvent -= OpenItemRotateWithEventOnOpenEvent;

        OpenItemWithEvent.OpenEvent -= OpenItemRotateWithEventOnOpenEvent;

        OpenItemMoveWithEvent.OpenItemEvent -= OpenItemRotateWithEventOnOpenEvent;
    }

    private void OpenItemRotateWithEventOnOpenEvent(bool arg0, bool b, string s)
    {
        if (s == name)
        {
            GetComponent<Collider>().enabled = false;
        }
    }

}
