// Stand-in for Unity's 2D physics, as far as the scripts use it: a raycast finds an active, enabled 2D collider
// whose one-unit box (scaled by the object's scale) around its position holds the point, no more.
namespace UnityEngine
{
    public class Collider2D : Behaviour { }

    public class PolygonCollider2D : Collider2D { }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            Collider2D hit = null;
            foreach (GameObject root in Host.Roots())
                foreach (Collider2D c in root.GetComponentsInChildren<Collider2D>())
                {
                    if (!c.enabled) continue;
                    Vector3 p = c.transform.position, s = c.transform.lossyScale;
                    if (System.Math.Abs(origin.x - p.x) <= System.Math.Abs(s.x) / 2 && System.Math.Abs(origin.y - p.y) <= System.Math.Abs(s.y) / 2)
                        hit = c;
                }
            return new RaycastHit2D { collider = hit };
        }
    }
}
