/*
 * Four deck floors with explicit values 1 through 4.
 */
using UnityEngine;

public enum Floors
{
    hallRoomsAndStairs = 1,
    poolDeck = 2,
    partyDeck = 3,
    sunDeck = 4
}
