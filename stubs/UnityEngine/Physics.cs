// Stand-in for the Unity engine: axis-aligned box colliders, the character controller and ray and box queries.
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 center;
        internal virtual Vector3 extent => Vector3.zero;
        /// <summary>
        /// Bounds come from position and center alone, so rotation and scale never change the box,
        /// unlike Unity, where a box collider turns and scales with its transform.
        /// </summary>
        internal Vector3 min => transform.position + center - extent / 2;
        internal Vector3 max => transform.position + center + extent / 2;
        // Boxes that overlap (only across x and z when flat); touching faces do not.
        internal static bool Overlap(Vector3 aMin, Vector3 aMax, Vector3 bMin, Vector3 bMax, bool flat = false) =>
            aMin.x < bMax.x && bMin.x < aMax.x && aMin.z < bMax.z && bMin.z < aMax.z && (flat || aMin.y < bMax.y && bMin.y < aMax.y);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        internal override Vector3 extent => size;
    }

    public class CharacterController : Collider
    {
        public float height = 2, radius = 0.5f;
        /// <summary>
        /// A writable field here, while in Unity isGrounded is a read-only property that only Move
        /// updates.
        /// </summary>
        public bool isGrounded;
        internal override Vector3 extent => new Vector3(2 * radius, height, 2 * radius);

        // A downward (or level) move that reaches the top of a solid collider stands on it.
        public void Move(Vector3 motion)
        {
            // Move returns nothing and never blocks sideways or upward motion, so the controller
            // passes through walls and ceilings. Unity's Move sweeps the capsule against colliders
            // in every direction and returns CollisionFlags. Here a move that is not upward only
            // gets lifted back onto a solid top it started on or above.
            float bottom = min.y;
            transform.position += motion;
            isGrounded = false;
            if (motion.y > 0) return;
            foreach (var c in Engine.Live<Collider>())
                if (c != this && !c.isTrigger && Overlap(min, max, c.min, c.max, true) && min.y < c.max.y + 0.01f && bottom >= c.max.y - 0.01f)
                {
                    transform.position += new Vector3(0, c.max.y - min.y, 0);
                    isGrounded = true;
                }
        }
    }

    /// <summary>
    /// Carries only point and transform, while Unity's RaycastHit also gives the collider, normal
    /// and distance.
    /// </summary>
    public struct RaycastHit
    {
        public Vector3 point;
        public Transform transform;
    }

    /// <summary>
    /// Holds only transform and gameObject, without the contacts and relative velocity of Unity's
    /// Collision.
    /// </summary>
    public class Collision
    {
        public Transform transform;
        public GameObject gameObject;
    }

    public static class Physics
    {
        // The nearest collider along the ray, leaving out those it starts inside.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float best = float.MaxValue;
            foreach (var c in Engine.Live<Collider>())
            {
                float near = 0, far = float.MaxValue;
                for (int i = 0; i < 3; i++)
                {
                    float o = ray.origin[i], d = ray.direction[i], lo = c.min[i], hi = c.max[i];
                    if (d == 0)
                    {
                        if (o <= lo || o >= hi) far = -1;
                        continue;
                    }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = System.Math.Max(near, System.Math.Min(t1, t2));
                    far = System.Math.Min(far, System.Math.Max(t1, t2));
                }
                if (near > 0 && near <= far && near < best)
                {
                    best = near;
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * near, transform = c.transform };
                }
            }
            return best < float.MaxValue;
        }

        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents)
        {
            return Engine.Live<Collider>().Where(c => Collider.Overlap(center - halfExtents, center + halfExtents, c.min, c.max)).ToArray();
        }
    }
}
