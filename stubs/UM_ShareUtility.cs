// Stand-in for Ultimate Mobile's share service (the device's share sheet is not here): it logs.
using UnityEngine;

public static class UM_ShareUtility
{
    public static void ShareMedia(string caption, string message, Texture2D texture)
    {
        Debug.Log("Share: " + caption + " - " + message);
    }
}
