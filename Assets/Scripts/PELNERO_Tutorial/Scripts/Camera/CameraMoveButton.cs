/*
 * Turns pointer input on a UI surface into camera control: one tracked touch, or any mouse button,
 * drags to rotate the camera through CameraMoving, and a click raycasts into the scene and acts on
 * the hit object by its tag. OnPointerDown claims the tracking slot, OnDrag uses it and
 * OnPointerUp frees it. Static events from other scripts switch rotation on or off and mark menu
 * dragging, which suspends both dragging and clicks. The static Coding flag, shared by all
 * instances, blocks dragging and limits clicks to Items.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CameraMoveButton : MonoBehaviour, IPointerDownHandler, IDragHandler, IBeginDragHandler, IEndDragHandler, IPointerUpHandler, IPointerClickHandler
{
    /// <summary>
    /// Filled from a parent Controls in Start when it is left unassigned in the Inspector.
    /// </summary>
    public Controls Controll;

    // Camera object to use camera functions
    private Camera _mainCamera;
    // Script to control camera
    private CameraMoving _cameraMoveController;
    
    // Finger who control this script
    private int _dragFinger;
    // This is need for when swipe
    private float _startDragTime;

    private bool _isDragging;
    private bool _cameraMoveEnabled;

    private bool _menuIsDraggind;

    /// <summary>
    /// Static, so setting it from any script affects every instance; MapDisableMoveScript and
    /// MapEnableMoveScript toggle it.
    /// </summary>
    public static bool Coding;

    //  Start is called before the first frame update
    void Start()
    {
        if (Controll == null)
        {
            Controll = GetComponentInParent<Controls>();
        }
        // Camera.main must exist and carry a CameraMoving component, or later drags and clicks
        // fail with null references.
        _mainCamera = Camera.main;
        _cameraMoveController = _mainCamera.GetComponent<CameraMoving>();
        // Start runs after the first OnEnable, so this overrides any false received from the
        // events in between.
        CameraMoveEnabled(true);
    }

    void OnEnable()
    {
        // -1 marks that no touch holds the drag slot; resetting here drops a finger that was
        // claimed before the object was disabled.
        _dragFinger = -1;

        ExitDoor.DisableCameraMoveEvent += CameraMoveEnabled;

        CameraMoving.CameraEnableMove += CameraMoveEnabled;
        CodingButtonsMainScript.MoveCameraEnableEvent += CameraMoveEnabled;

        JetSki.EnableCameraMove += CameraMoveEnabled;

        UIButton.DisableCameraMoveEvent += SetMenuDragging;
        ExampleDragDropItem.EnableCameraMove += SetMenuDragging;
    }

    /// <summary>
    /// Every subscription made in OnEnable is removed, so the static events stop calling this
    /// instance once it is disabled.
    /// </summary>
    void OnDisable()
    {
        ExitDoor.DisableCameraMoveEvent -= CameraMoveEnabled;

        CameraMoving.CameraEnableMove -= CameraMoveEnabled;
        CodingButtonsMainScript.MoveCameraEnableEvent -= CameraMoveEnabled;

        JetSki.EnableCameraMove -= CameraMoveEnabled;

        UIButton.DisableCameraMoveEvent -= SetMenuDragging;
        ExampleDragDropItem.EnableCameraMove -= SetMenuDragging;
    }

    private void CameraMoveEnabled(bool moveEnabled)
    {
        _cameraMoveEnabled = moveEnabled;
    }

    private void SetMenuDragging(bool isdragging)
    {
        _menuIsDraggind = isdragging;
    }

    void InvokeCameraEnableMove()
    {
        Invoke("CameraMoveEnableInvoked", 0.5f);
    }

    /// <summary>
    /// Runs half a second after InvokeCameraEnableMove schedules it and re-enables rotation, unless
    /// Coding is on at that moment.
    /// </summary>
    void CameraMoveEnableInvoked()
    {
        if (Coding)
        {
            return;
        }

        _cameraMoveEnabled = true;
    }



    public void OnPointerDown(PointerEventData downData)
    {
        if ( Coding || _menuIsDraggind)
        {
            return;
        }

        // Parses as (touch and slot free) or mouse: touch ids are 0 or above, mouse buttons are
        // negative. Example: finger 0 down claims the slot, finger 1 down while 0 is held is
        // ignored, and a mouse press always passes.
        if (downData.pointerId >= 0 && _dragFinger == -1 || downData.pointerId < 0)
        {
            _dragFinger = downData.pointerId;
            _startDragTime = Time.realtimeSinceStartup;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!_menuIsDraggind)
        {
            // A click that arrives while a drag is still flagged is swallowed, so a swipe does not
            // also activate an object.
            if (_isDragging)
            {
                _menuIsDraggind = false;
                return;
            }


            RaycastHit hit;
            // The ray runs up to 1000 units from the camera through the click point.
            if (Physics.Raycast(_mainCamera.ScreenPointToRay(eventData.position), out hit, 1000f))
            {
                if (hit.transform != null)
                {
                    var tag = hit.transform.tag;

                    // While Coding is set, only objects tagged Items react.
                    if (Coding && tag != "Items")
                    {
                        return;
                    }

                    switch (tag)
                    {
                        case "Events":
                        case "Locked":
                        case "Code":
                            hit.transform.SendMessage("OnClick1");
                            break;
                        case "Items":
                            // Items get the camera controller's ShowItemPosition as the OnClick1
                            // argument.
                            hit.transform.SendMessage("OnClick1", _cameraMoveController.ShowItemPosition);
                            break;
                        case "Scale":
                        case "Move":
                            // Scale and Move objects must carry a ScaleObjectController; the
                            // camera moves to the object it returns.
                            _cameraMoveController.ChangePosition((hit.transform.GetComponent<ScaleObjectController>()).GetScaleobject());
                            break;
                    }
                }

            }
        }
        else
        {
            // The click that ends a menu drag is consumed and clears the flag, so the next click
            // works normally.
            _menuIsDraggind = false;
        }
    }

    public void OnBeginDrag(PointerEventData beginDrag)
    {
        _isDragging = true;
    }

    public void OnDrag(PointerEventData dragData)
    {
        if (Coding || _menuIsDraggind)
        {
            return;
        }

        // Only the tracked finger or a mouse button rotates, and only while rotation is enabled;
        // delta is the pointer movement since the previous drag event.
        if (dragData.pointerId >= 0 && dragData.pointerId == _dragFinger || dragData.pointerId < 0)
        {
            if (_cameraMoveEnabled)
            {
                _cameraMoveController.RotateCamera(dragData.delta);
            }
        }
    }

    public void OnEndDrag(PointerEventData endDragData)
    {
        _isDragging = false;
    }

    public void OnPointerUp(PointerEventData upData)
    {
        if (upData.pointerId == _dragFinger)
        {
            _dragFinger = -1;
        }
    }

    private bool CheckDragTime()
    {
        // True once more than 0.2 s have passed since the last accepted press and no finger holds
        // the slot.
        return (Time.realtimeSinceStartup - _startDragTime > 0.2f && _dragFinger == -1);
    }
}
