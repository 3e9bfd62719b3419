/*
 * Key names for PlayerPrefs; StartButton reads Yacht_Scene through ToString.
 */
using UnityEngine;

public enum PrefNames
{
    Yacht_Scene, 
    Yacht_CameraPosition, 
    FloorEnable
}
