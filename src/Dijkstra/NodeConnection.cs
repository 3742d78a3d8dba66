/*
 * Stores one link's data: the target node, its weight, and two zone names that
 * Pathfind.GetPathfindingZoneName searches for the target's name.
 */
namespace Dijkstra
{
    internal class NodeConnection
    {
        public string FirstZone;
        public string SecondZone;

        internal NodeConnection(Node target, double distance, string firstZone, string secondZone)
        {
            FirstZone = firstZone;
            SecondZone = secondZone;
            this.Target = target;
            this.Distance = distance;
        }

        internal Node Target { get; private set; }

        internal double Distance { get; private set; }
    }
}
