/*
 * Marks action zones that a minigame collects as its elements.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class MinigameElementBase : ActionZoneBase
{
}
