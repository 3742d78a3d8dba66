using System.Collections.Generic;
using Dijkstra;

/// <summary>
/// Hints that reach past the current location: which unlocked locations still have a task (their
/// map check-mark gamepoints are not all set), and the exit that leads towards the nearest of them.
/// </summary>
public static class MapHint
{
    /// <summary>
    /// Names of the unlocked locations on the map whose check-mark gamepoints are not all checked.
    /// </summary>
    public static List<string> MapExclamationMark()
    {
        List<string> locations = new List<string>();
        foreach (UIMap map in UIController.Instance.GetComponentsInChildren<UIMap>(true))
        {
            foreach (UIMap.LocBtn button in map.buttons)
            {
                if (!UIController.Instance.pathfind.CheckLocationAvaliable(button.LevelName))
                {
                    continue;
                }
                foreach (string gamepoint in button.checkVarLoc)
                {
                    if (!GamepointManager.Instance.Checked(gamepoint))
                    {
                        locations.Add(button.LevelName);
                        break;
                    }
                }
            }
        }
        return locations;
    }

    /// <summary>
    /// Fallback hint of a location with nothing left to do: picks the nearest other location with a
    /// task and hints the exit zone of the unlocked neighbour on the shortest way there. With no
    /// such exit (no task left, or no zone leads there) the map button is pulsed once the map is
    /// owned.
    /// </summary>
    public static void HintMap(string locationName)
    {
        Pathfind pathfind = UIController.Instance.pathfind;

        string target = null;
        double targetDistance = double.PositiveInfinity;
        foreach (string location in MapExclamationMark())
        {
            if (location == locationName)
            {
                continue;
            }
            double distance = pathfind.GetDistance(locationName, location);
            if (distance < targetDistance)
            {
                target = location;
                targetDistance = distance;
            }
        }

        string zone = null;
        if (target != null)
        {
            double bestDistance = double.PositiveInfinity;
            foreach (string neighbour in pathfind.graph.Nodes.Keys)
            {
                string neighbourZone = pathfind.GetPathfindingZoneName(locationName, neighbour);
                if (neighbourZone == null || !pathfind.CheckLocationAvaliable(neighbour))
                {
                    continue;
                }
                double distance = neighbour == target ? 0 : pathfind.GetDistance(neighbour, target);
                if (distance < bestDistance)
                {
                    zone = neighbourZone;
                    bestDistance = distance;
                }
            }
        }

        if (zone != null)
        {
            UIHintController.Instance.Hint(zone);
        }
        else if (GamepointManager.Instance.Checked("loc02_Dialog_Add_Item_map"))
        {
            UIController.Instance.UiButtons.ButtonShowMap(true);
        }
    }
}
