/*
 * Builds a fixed graph of game locations when the component starts, then keeps each location's
 * availability in step with the current profile's Locations list. Start must run first, because
 * every other method reads the graph it creates. Changing a location's availability flags its
 * node, edits the profile list and saves it. GetDistance hands the graph to DistanceCalculator,
 * and GetPathfindingZoneName reads the zone names stored on a direct link.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace Dijkstra
{
    public class Pathfind : MonoBehaviour
    {
        public Graph graph;

        void Start()
        {
            graph = new Graph();
            // The second argument is the starting availability; here only Loc_05_HO starts as
            // true, and the profile loop below can open more.
            graph.AddNode("Loc_02", false);
            graph.AddNode("Loc_03", false);
            graph.AddNode("Loc_03_MG_Fountain", false);
            graph.AddNode("Loc_04", false);
            graph.AddNode("Loc_04_MG_MusicRoom", false);
            graph.AddNode("Loc_04_MG_Piano", false);
            graph.AddNode("Loc_05", false);
            graph.AddNode("Loc_05_HO", true);
            graph.AddNode("Loc_05_MG_Books", false);
            graph.AddNode("Loc_06", false);
            graph.AddNode("Loc_06_HO", false);
            graph.AddNode("Loc_07", false);
            graph.AddNode("Loc_08", false);
            graph.AddNode("Loc_08_HO", false);
            graph.AddNode("Loc_08_MG_DressShopDoor", false);
            graph.AddNode("Loc_09", false);
            graph.AddNode("Loc_09_MG_DressCrafting", false);
            graph.AddNode("Loc_10", false);
            graph.AddNode("Loc_11", false);

            // In every link below, the first zone name contains the target location's name, which
            // GetPathfindingZoneName tests before the second one.
            graph.AddConnection("Loc_02", "Loc_03", true, "GO_Loc_03", "GO_Loc_02");
            graph.AddConnection("Loc_03", "Loc_04", true, "GO_Loc_04", "GO_Loc_03");
            graph.AddConnection("Loc_03", "Loc_11", true, "GO_Loc_11", "_");
            graph.AddConnection("Loc_04", "Loc_05", true, "GO_Loc_05", "GO_Loc_04");
            graph.AddConnection("Loc_04", "Loc_06", true, "GO_Loc_06", "GO_Loc_04");
            graph.AddConnection("Loc_05", "Loc_07", true, "GO_Loc_07", "GO_Loc_05");
            graph.AddConnection("Loc_07", "Loc_08", true, "GO_Loc_08", "GO_Loc_07");
            graph.AddConnection("Loc_07", "Loc_10", true, "GO_Loc_10", "GO_Loc_07");
            graph.AddConnection("Loc_07", "Loc_11", true, "GO_Loc_11", "_");
            graph.AddConnection("Loc_08", "Loc_09", true, "GO_Loc_09", "GO_Loc_08");
            graph.AddConnection("Loc_09", "Loc_08", true, "GO_Loc_08", "GO_loc_09");

            // Each saved name that matches a node key opens that node; saved names with no node
            // are ignored, and the break ends the inner search after the match.
            foreach (var loc in ProfileManager.Instance.CurrentProfile.Locations)
                foreach (var node in graph.Nodes)
                    if (node.Key == loc)
                    {
                        node.Value.Avaliable = true;
                        break;
                    }
            
            
        }


        /// <summary>
        /// Returns the node's flag, or false for a name that is not in the graph.
        /// </summary>
        public bool CheckLocationAvaliable(string locName)
        {
            foreach (var node in graph.Nodes)
                if (node.Key == locName)
                    return node.Value.Avaliable;               

            return false;
        }

        /// <summary>
        /// Adds a known name to the profile once, and saves. Unknown names change nothing and are
        /// not saved.
        /// </summary>
        public void MakeLocationAvaliable(string locName)
        {
            foreach (var node in graph.Nodes)
                if (node.Key == locName)
                {
                    node.Value.Avaliable = true;
                    // Added once only: MakeLocationUnvaliable removes one entry, and a leftover copy
                    // would open the location again when the profile is next loaded.
                    if (!ProfileManager.Instance.CurrentProfile.Locations.Contains(locName))
                        ProfileManager.Instance.CurrentProfile.Locations.Add(locName);
                    ProfileManager.Instance.CurrentProfile.SaveXml();
                    break;
                }
        }

        /// <summary>
        /// Only a known name is cleared, removed from the profile list and saved; the save runs
        /// even when the name was not in the list.
        /// </summary>
        public void MakeLocationUnvaliable(string locName)
        {
            foreach (var node in graph.Nodes)
                if (node.Key == locName)
                {
                    node.Value.Avaliable = false;
                    ProfileManager.Instance.CurrentProfile.Locations.Remove(locName);
                    ProfileManager.Instance.CurrentProfile.SaveXml();
                    break;
                }
        }

        public double GetDistance(string startingNode, string targetNode)
        {
            DistanceCalculator distanceCalculator = new DistanceCalculator();
            // A new DistanceCalculator is made on each call, so no result is kept between calls.
            IDictionary<string, double> shortestDistances = distanceCalculator.CalculateDistances(graph, startingNode, targetNode);
            // If the result has no entry for the target, positive infinity is returned.
            double distance = Double.PositiveInfinity;
            foreach (var shortest in shortestDistances)
                if (shortest.Key == targetNode)
                {
                    distance = shortest.Value;
                    break;
                }

            return distance;
        }

        /// <summary>
        /// Looks only at direct links from the start node to the target and returns the first zone
        /// name that contains the target's name, trying FirstZone before SecondZone. For a link
        /// with FirstZone GO_Loc_11 and target Loc_11, GO_Loc_11 is returned. The result is null
        /// when the start is unknown, when no direct link exists, or when neither name matches.
        /// </summary>
        public string GetPathfindingZoneName(string startingNode, string targetNode)
        {
            string zoneName = null;
            foreach (var node in graph.Nodes)
                if (node.Key == startingNode)
                    foreach (var connection in node.Value.Connections)
                        if (connection.Target.Name == targetNode)
                        {
                            string z1 = connection.FirstZone;
                            string z2 = connection.SecondZone;
                            // Contains is case-sensitive, so the lowercase test lets a name such
                            // as GO_loc_09 match the target Loc_09.
                            if (z1.Contains(targetNode) || z1.Contains(targetNode.ToLower()))
                            {
                                zoneName = connection.FirstZone;
                                break;
                            }
                            else if (z2.Contains(targetNode) || z2.Contains(targetNode.ToLower()))
                            {
                                zoneName = connection.SecondZone;
                                break;
                            }
                            
                        }

            return zoneName;
        }

    }
}
