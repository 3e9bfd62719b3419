/*
 * Clears CameraMoveButton.Coding, restoring camera dragging and all tagged clicks.
 */
using UnityEngine;

public class MapEnableMoveScript : MonoBehaviour
{
    public void Enable()
    {
        CameraMoveButton.Coding = false;
    }
}
