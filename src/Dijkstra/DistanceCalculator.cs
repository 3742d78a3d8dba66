using System.Collections.Generic;

namespace Dijkstra
{
    /// <summary>
    /// Shortest distances from one node (Dijkstra's algorithm over the connection weights).
    /// </summary>
    internal class DistanceCalculator
    {
        /// <summary>
        /// Returns every node's distance from startingNode, PositiveInfinity for unreachable ones.
        /// The search stops once targetNode is settled, so only distances up to it are final.
        /// </summary>
        internal IDictionary<string, double> CalculateDistances(Graph graph, string startingNode, string targetNode)
        {
            Dictionary<string, double> distances = new Dictionary<string, double>();
            foreach (var node in graph.Nodes)
            {
                distances[node.Key] = double.PositiveInfinity;
            }
            distances[graph.Nodes[startingNode].Name] = 0;

            HashSet<string> settled = new HashSet<string>();
            while (settled.Count < distances.Count)
            {
                string current = null;
                foreach (var distance in distances)
                {
                    if (!settled.Contains(distance.Key) && (current == null || distance.Value < distances[current]))
                    {
                        current = distance.Key;
                    }
                }
                if (double.IsPositiveInfinity(distances[current]))
                {
                    break;
                }
                settled.Add(current);
                if (current == targetNode)
                {
                    break;
                }

                foreach (var connection in graph.Nodes[current].Connections)
                {
                    double throughCurrent = distances[current] + connection.Distance;
                    if (throughCurrent < distances[connection.Target.Name])
                    {
                        distances[connection.Target.Name] = throughCurrent;
                    }
                }
            }
            return distances;
        }
    }
}
