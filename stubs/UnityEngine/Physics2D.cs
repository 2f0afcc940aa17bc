// Stand-in for the Unity engine's 2D physics queries: box colliders on their transforms, bounds flat
// in z as 2D physics ignores depth. No bodies, forces or contacts.
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public override Bounds bounds => new Bounds(new Vector3(transform.position.x, transform.position.y, 0), size);
    }

    public static class Physics2D
    {
        /// <summary>Enabled colliders on active objects under the point, nearest (lowest z) first.</summary>
        public static Collider2D[] OverlapPointAll(Vector2 point) =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>())
                .Where(c => c.enabled && c.bounds.Contains(point)).OrderBy(c => c.transform.position.z).ToArray();

        public static Collider2D OverlapPoint(Vector2 point) => OverlapPointAll(point).FirstOrDefault();
    }
}
