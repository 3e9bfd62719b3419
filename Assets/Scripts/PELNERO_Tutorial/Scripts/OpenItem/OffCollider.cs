/*
 * Listens to open events from three opener classes and disables this object's Collider when the
 * event's item name equals this GameObject's name; the onoff and fast flags are ignored.
 */
using UnityEngine;

public class OffCollider : MonoBehaviour
{
    void OnEnable()
    {
        OpenItemRotateWithEvent.OpenEvent += OnOpenEvent;

        OpenItemWithEvent.OpenEvent += OnOpenEvent;

        OpenItemMoveWithEvent.OpenItemEvent += OnOpenEvent;
    }

    void OnDisable()
    {
        OpenItemRotateWithEvent.OpenEvent -= OnOpenEvent;

        OpenItemWithEvent.OpenEvent -= OnOpenEvent;

        OpenItemMoveWithEvent.OpenItemEvent -= OnOpenEvent;
    }

    private void OnOpenEvent(bool onoff, bool fast, string itemName)
    {
        if (itemName == name)
        {
            GetComponent<Collider>().enabled = false;
        }
    }

}
