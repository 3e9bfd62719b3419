/*
 * Declares only a static camera-move event that takes a bool.
 */
using UnityEngine;
using UnityEngine.Events;

public class JetSki : MonoBehaviour
{
    public static event UnityAction<bool> EnableCameraMove;
}
