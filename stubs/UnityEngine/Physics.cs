// Stand-in for the Unity engine: rigidbodies and colliders hold their values; there is no world geometry.
// Raycast and OverlapSphere test only the colliders the host placed, each taken as a sphere around its centre.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f, drag;
        public bool isKinematic, useGravity = true;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic) velocity += mode == ForceMode.VelocityChange ? force : force / mass;
        }
    }

    public class Collider : Component
    {
        [SerializeField] bool isEnabled = true;
        public bool isTrigger;

        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }

        internal virtual float Radius { get { return 0.5f; } }
        internal virtual Vector3 Centre { get { return transform.position; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override float Radius { get { return size.magnitude / 2; } }
        internal override Vector3 Centre { get { return transform.TransformPoint(center); } }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float height = 2f;
        [SerializeField] float radius = 0.5f;
        internal override float Radius { get { return Mathf.Max(radius, height / 2); } }
        internal override Vector3 Centre { get { return transform.TransformPoint(center); } }
    }

    public class SphereCollider : Collider
    {
        [SerializeField] float radius = 0.5f;
        internal override float Radius { get { return radius; } }
    }

    public class Collider2D : Behaviour { }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Rigidbody rigidbody;
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts = new ContactPoint[0];
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics
    {
        static IEnumerable<Collider> Colliders(int layerMask)
        {
            return World.ActiveComponents(typeof(Collider)).Cast<Collider>()
                .Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask = ~0)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            foreach (Collider c in Colliders(layerMask))
            {
                Vector3 to = c.Centre - ray.origin;
                float along = Vector3.Dot(to, ray.direction);
                float miss = (to - ray.direction * along).magnitude;
                if (along < 0 || miss > c.Radius) continue;
                float distance = Mathf.Max(0, along - Mathf.Max(0, c.Radius - miss));
                if (distance > maxDistance || distance >= best) continue;
                best = distance;
                hitInfo = new RaycastHit { collider = c, distance = distance, point = ray.origin + ray.direction * distance };
            }
            return hitInfo.collider != null;
        }

        public static bool Raycast(Ray ray, float maxDistance, int layerMask)
        {
            RaycastHit hit;
            return Raycast(ray, out hit, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return Colliders(layerMask).Where(c => Vector3.Distance(c.Centre, position) <= radius + c.Radius).ToArray();
        }
    }

    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return new RaycastHit2D(); }
    }
}
