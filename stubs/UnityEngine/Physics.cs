// Stand-in for Unity's physics: bodies, box colliders and rays. The stand-in moves a body by its
// velocity each physics step; collisions and triggers are the host's to deliver, as messages.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;

        // A body of unit mass; the point only matters for spin, which the stand-in leaves out.
        public void AddForceAtPosition(Vector3 force, Vector3 position) => velocity += force * Time.deltaTime;
    }

    /// <summary>An axis-aligned box of the given size round its object's position.</summary>
    public class Collider : Component
    {
        public Vector3 size = Vector3.one;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;

        public Transform transform => collider ? collider.transform : null;
        public Rigidbody rigidbody => collider ? collider.GetComponent<Rigidbody>() : null;
    }

    public static class Physics
    {
        /// <summary>The nearest collider that the ray enters within maxDistance; one that holds
        /// the ray's origin is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            foreach (Collider c in Engine.Components().OfType<Collider>())
            {
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                for (int i = 0; i < 3; i++)
                {
                    float low = c.transform.position[i] - c.size[i] / 2 - origin[i], high = low + c.size[i];
                    if (Math.Abs(d[i]) < 1e-6f)
                    {
                        if (low > 0 || high < 0)
                            far = float.NegativeInfinity;
                        continue;
                    }
                    near = Math.Max(near, Math.Min(low / d[i], high / d[i]));
                    far = Math.Min(far, Math.Max(low / d[i], high / d[i]));
                }
                if (near > 0 && near <= far && near <= maxDistance)
                {
                    maxDistance = near;
                    hitInfo = new RaycastHit { collider = c, point = origin + d * near };
                }
            }
            return hitInfo.collider;
        }
    }
}
