/*
 * Empty component with no behaviour.
 */
using UnityEngine;

public class tsAppLovin : MonoBehaviour
{
}
