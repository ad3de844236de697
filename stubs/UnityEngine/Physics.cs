// Stand-in for Unity's physics (Collider, MeshCollider, Rigidbody, Physics): every collider is a sphere of radius
// round its object's position; bodies move by their velocity each physics step.
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public bool isTrigger;
        public float radius = 0.5f;

        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        internal bool Live => this && enabled && gameObject.activeInHierarchy;
        internal bool Overlaps(Collider other) => Vector3.Distance(transform.position, other.transform.position) < radius + other.radius;
    }

    public class MeshCollider : Collider { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        /// <summary>Pushes the body away from position, less with distance and not at all beyond radius.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            var away = transform.position - explosionPosition;
            if (away.magnitude < explosionRadius) velocity += away.normalized * explosionForce * (1 - away.magnitude / explosionRadius);
        }

        public void MoveRotation(Quaternion rot) => transform.rotation = rot;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>The nearest collider along the ray, skipping those that hold its origin; triggers are not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = maxDistance };
            var d = direction.normalized;
            foreach (var c in Engine.Colliders().Where(c => !c.isTrigger))
            {
                var toCenter = c.transform.position - origin;
                float along = Vector3.Dot(toCenter, d), r2 = c.radius * c.radius, off2 = toCenter.sqrMagnitude - along * along;
                if (toCenter.sqrMagnitude <= r2 || along < 0 || off2 > r2) continue;
                float distance = along - System.MathF.Sqrt(r2 - off2);
                if (distance <= hitInfo.distance) hitInfo = new RaycastHit { collider = c, distance = distance };
            }
            return hitInfo.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Engine.Colliders().Where(c => Vector3.Distance(c.transform.position, position) < radius + c.radius).ToArray();
    }
}
