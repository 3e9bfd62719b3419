/*
 * Holds a Transform to scale and hands it out through a getter.
 */
using UnityEngine;

public class ScaleObjectController : MonoBehaviour
{
    public Transform ScaleObject;

    public Transform GetScaleobject()
    {
        return ScaleObject;
    }
}
