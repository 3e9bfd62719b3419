/*
 * Disables its BoxCollider when an OpenItemRotateWithEvent open event reports onoff true and
 * re-enables it on false, for any item name; fast events are ignored. On Awake it also raises
 * EnableSwithcEvent for its listeners.
 */
using UnityEngine;
using UnityEngine.Events;

public class FiredObjectEventListener : MonoBehaviour {
    public static event UnityAction EnableSwithcEvent;

    private BoxCollider _collider;


    void Awake()
    {
        _collider = GetComponent<BoxCollider>();
        SetSwithStatus();
    }


    void SetSwithStatus()
    {
        if (EnableSwithcEvent != null)
        {
            EnableSwithcEvent();
        }
    }
   


	void OnEnable () {
        OpenItemRotateWithEvent.OpenEvent += OnOpenEvent;
	}

    void OnDisable()
    {
        OpenItemRotateWithEvent.OpenEvent -= OnOpenEvent;
    }

    void OnOpenEvent(bool onoff, bool fast, string name)
    {
        if (fast)
        {
            return;
        }
        _collider.enabled = !onoff;
        // Value of OnOff to switch state of objct. 
    }
}
