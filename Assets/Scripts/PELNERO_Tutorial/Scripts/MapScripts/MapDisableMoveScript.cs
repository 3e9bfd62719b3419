/*
 * Sets the shared CameraMoveButton.Coding flag, blocking camera dragging and non-item clicks.
 */
using UnityEngine;

public class MapDisableMoveScript : MonoBehaviour
{
    public void Disable()
    {
        CameraMoveButton.Coding = true;
    }
}
