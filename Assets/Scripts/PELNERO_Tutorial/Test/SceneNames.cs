/*
 * Scene identifiers used by MapObjects; their order and values differ from YachtSceneNames.
 */
using UnityEngine;

public enum SceneNames
{
    Large_Bedroom,
    Hall_Stairway_New,
    Room_2_Bedroom,
    Dining_Room,
    Pool_Deck,
    Kitchen,
    Party_Deck,
    Crew_Quarters,
    Suite,
    Crew_Bathroom,
    Bridge,
    Captain_Quarters,
    Party_Room,
    Sun_Deck,
    Engine_Room
}
