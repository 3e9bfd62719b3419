/*
 * Turns the camera by a drag delta scaled by Speed, and snaps it to a view point's position and
 * angles.
 */
using UnityEngine;
using UnityEngine.Events;

public class CameraMoving : MonoBehaviour
{
    public static event UnityAction<bool> CameraEnableMove;

    public Transform ShowItemPosition;
    public float Speed = 0.2f;

    public void RotateCamera(Vector2 delta)
    {
        var angles = transform.localEulerAngles;
        // A horizontal drag yaws and a vertical drag pitches the other way: delta (10, 5) at Speed
        // 0.2 adds 2 degrees of yaw and takes away 1 degree of pitch.
        angles.y += delta.x * Speed;
        angles.x -= delta.y * Speed;
        transform.localEulerAngles = angles;
    }

    public void ChangePosition(Transform viewPoint)
    {
        transform.position = viewPoint.position;
        transform.localEulerAngles = viewPoint.localEulerAngles;
    }
}
