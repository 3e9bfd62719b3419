/*
 * Empty component marked to run in edit mode; it defines no members or behavior.
 */
using UnityEngine;

[ExecuteInEditMode]
public class xARMProxy : MonoBehaviour
{
}
