/*
 * Declares only a static camera-move event that takes a bool.
 */
using UnityEngine;
using UnityEngine.Events;

public class ExitDoor : MonoBehaviour
{
    public static event UnityAction<bool> DisableCameraMoveEvent;
}
