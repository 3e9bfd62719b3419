/*
 * Names sounds by enum; DoorLocked is its only member.
 */
using UnityEngine;

public enum _SoundNames
{
    DoorLocked
}
