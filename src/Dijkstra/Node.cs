using System.Collections.Generic;

namespace Dijkstra
{
    /// <summary>
    /// Location in the graph: its name, whether it is unlocked, and its outgoing connections.
    /// </summary>
    internal class Node
    {
        public bool Avaliable;

        internal Node(string name, bool avaliable)
        {
            Name = name;
            Avaliable = avaliable;
            Connections = new List<NodeConnection>();
        }

        internal string Name { get; private set; }

        internal List<NodeConnection> Connections { get; private set; }

        /// <summary>
        /// A two-way connection also gets the reverse edge, with the same two zone names; route
        /// lookup picks whichever of them names the target.
        /// </summary>
        internal void AddConnection(Node targetNode, double distance, bool twoWay, string firstZone, string secondZone)
        {
            Connections.Add(new NodeConnection(targetNode, distance, firstZone, secondZone));
            if (twoWay)
            {
                targetNode.Connections.Add(new NodeConnection(this, distance, firstZone, secondZone));
            }
        }
    }
}
