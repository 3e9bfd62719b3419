/*
 * Empty component with no behaviour.
 */
using UnityEngine;

public class tsRevMob : MonoBehaviour
{
}
