/*
 * Pairs an item with the event object it is used on, each with its scene and camera position
 * index, plus use-timing and progress flags.
 */
using UnityEngine;

public enum UsingItemMethod
{
    immediately,
    postpone
}

[System.Serializable]
public struct MapObjects
{
    // Item
    public _ItemNames ItemName;
    public GameObject ItemObject;
    public SceneNames ItemScene;
    public UsingItemMethod WhenItenWillUse;
    public int UsingAfterItemNum;
    public int cameraPositionItem;
   

    // Event
    public GameObject EventOjbect;
    public SceneNames EventScene;
    public int cameraPositionEvent;

    public bool inUse;
    public bool used;

}
