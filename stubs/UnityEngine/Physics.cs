// Stand-in for the Unity engine: bodies, colliders (each a sphere of radius around its object), ray casts and
// the navigation agent. The frame loop in Engine moves them.
namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        /// <summary>The nearest enabled collider in front of the ray's origin, within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            foreach (Collider collider in Engine.all<Collider>())
            {
                Vector3 toCentre = collider.transform.position - ray.origin;
                float along = Vector3.dot(toCentre, ray.direction);
                float discriminant = collider.radius * collider.radius - Vector3.dot(toCentre, toCentre) + along * along;
                float distance = along - System.MathF.Sqrt(System.MathF.Max(discriminant, 0));
                if (collider.enabled && discriminant >= 0 && distance >= 0 && distance <= nearest)
                {
                    nearest = distance;
                    hitInfo.transform = collider.transform;
                }
            }
            return hitInfo.transform != null;
        }
    }

    public enum ForceMode { Force, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool useGravity = true;
        public bool freezeRotation;
        internal Vector3 velocityChange;

        /// <summary>Applied at the next physics step.</summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
            velocityChange += mode == ForceMode.Force ? force * (Time.deltaTime / mass) : force;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public class CapsuleCollider : Collider
    {
    }

    public class Collision
    {
        public GameObject gameObject;
        public Vector3 relativeVelocity;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    /// <summary>Walks straight to its destination at speed; there is no navigation mesh.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination;
        private bool going;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            going = true;
            // This is always true here; Unity's agent returns false when the destination request
            // fails.
            return true;
        }

        internal void walk()
        {
            if (!going)
                return;
            Vector3 gap = destination - transform.position;
            float step = speed * Time.deltaTime;
            // Only the position moves; the transform is never turned toward the path, which
            // Unity's agent does by default.
            transform.position = gap.magnitude <= step ? destination : transform.position + gap * (step / gap.magnitude);
        }
    }
}
