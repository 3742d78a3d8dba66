using UnityEngine;
using UnityEngine.EventSystems;

using TeamUtility.IO;

/// <summary>
/// Marker base for interactive pieces found by MinigameBase.
/// </summary>
public class MinigameElementBase : ActionZoneBase
{
}
