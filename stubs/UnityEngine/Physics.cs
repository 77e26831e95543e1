// Stand-in for Unity's 2D colliders and hit tests. Physics.Raycast hits placeholders without a 2D
// collider as unit boxes (x scale, y scale, z scale); Physics2D.OverlapPointAll tests 2D colliders in x
// and y. At the pointer's position the object a command pinned answers instead (see EngineHost).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        internal abstract Bounds _Bounds { get; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 center { get; set; }
        public Vector2 size { get; set; } = Vector2.one;

        internal override Bounds _Bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return new Bounds(transform.position + Vector3.Scale(scale, center), Vector3.Scale(scale, size));
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; } = 0.5f;

        internal override Bounds _Bounds
        {
            get { return new Bounds(transform.position, transform.lossyScale * (radius * 2)); }
        }
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest box the ray enters within distance.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            GameObject best = EngineHost._Pinned(ray.origin);
            if (best == null)
            {
                foreach (GameObject go in EngineHost.s_objects)
                {
                    if (!go.m_placeholder || !go.activeInHierarchy || go.m_components.Exists(c => c is Collider2D))
                    {
                        continue;
                    }
                    if (new Bounds(go.transform.position, go.transform.lossyScale).Intersect(ray, ref distance))
                    {
                        best = go;
                    }
                }
            }
            hitInfo = new RaycastHit { transform = best == null ? null : best.transform };
            return best != null;
        }
    }

    public static class Physics2D
    {
        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            List<Collider2D> hits = new List<Collider2D>();
            GameObject pinned = EngineHost._Pinned(point);
            if (pinned != null)
            {
                // The pinned object alone answers, by the 2D colliders it has.
                hits.AddRange(pinned.m_components.OfType<Collider2D>());
                return hits.ToArray();
            }
            foreach (GameObject go in EngineHost.s_objects)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.m_components)
                {
                    Collider2D collider = c as Collider2D;
                    if (collider != null && collider.enabled && collider._Bounds.ContainsXY(point))
                    {
                        hits.Add(collider);
                    }
                }
            }
            return hits.ToArray();
        }
    }
}
