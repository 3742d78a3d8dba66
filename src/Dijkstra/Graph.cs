/*
 * Holds nodes in a dictionary keyed by name and hands each link to its source node with a fixed
 * weight of 1.
 */
using System.Collections.Generic;

namespace Dijkstra
{
    public class Graph
    {
        public Graph()
        {
            Nodes = new Dictionary<string, Node>();
        }

        internal IDictionary<string, Node> Nodes { get; private set; }

        public void AddNode(string name, bool avaliable)
        {
            Node node = new Node(name, avaliable);
            // A repeated name throws, as Dictionary.Add does.
            Nodes.Add(name, node);
        }

        public void AddConnection(string fromNode, string toNode, bool twoWay, string firstZone, string secondZone)
        {
            Nodes[fromNode].AddConnection(Nodes[toNode], 1, twoWay, firstZone, secondZone);
        }

    }
}
