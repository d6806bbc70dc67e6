// Engine stand-in: sphere colliders, ray casts, plain rigid bodies, wheel colliders and straight-line
// navigation agents. No body is moved by physics.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
        public bool freezeRotation;
    }

    public class Collision
    {
        public Collider collider;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity); }

        /// <summary>The nearest enabled sphere of an active object along the ray; a sphere that holds the origin is skipped.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            direction = direction.normalized;
            foreach (GameObject go in StandIn.scene)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (!(c is SphereCollider s) || !s.enabled) continue;
                    Vector3 toCentre = s.transform.position - origin;
                    if (toCentre.sqrMagnitude <= s.radius * s.radius) continue;
                    float along = Vector3.Dot(toCentre, direction);
                    float offSquared = toCentre.sqrMagnitude - along * along;
                    if (along < 0 || offSquared > s.radius * s.radius) continue;
                    float distance = along - (float)System.Math.Sqrt(s.radius * s.radius - offSquared);
                    if (distance <= maxDistance && distance < hitInfo.distance)
                        hitInfo = new RaycastHit { collider = s, distance = distance, point = origin + direction * distance };
                }
            }
            return hitInfo.collider != null;
        }
    }

    /// <summary>Wheel state that the host sets (rpm, isGrounded) and the car's script drives; no tyre physics.</summary>
    public class WheelCollider : Collider
    {
        public float radius = 0.4f;
        public float rpm;
        public bool isGrounded = true;
        public float motorTorque, brakeTorque, steerAngle;

        /// <summary>
        /// Unlike Unity, which also reflects suspension travel and wheel spin, this stub returns
        /// the transform's position and adds only the steer angle about y.
        /// </summary>
        public void GetWorldPose(out Vector3 pos, out Quaternion quat)
        {
            pos = transform.position;
            quat = transform.rotation * Quaternion.Euler(0, steerAngle, 0);
        }

        /// <summary>
        /// The body is empty here, so the substep settings that Unity applies are ignored.
        /// </summary>
        public void ConfigureVehicleSubsteps(float speedThreshold, int stepsBelowThreshold, int stepsAboveThreshold) { }
    }

    public class NavMeshPath { }

    /// <summary>Moves its transform straight to the destination at speed, stopping within stoppingDistance.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        /// <summary>Paths are found at once, so none is ever pending.</summary>
        public bool pathPending { get { return false; } }
        public bool hasPath { get; private set; }
        public Vector3 velocity { get; private set; }
        public float remainingDistance { get { return hasPath ? Vector3.Distance(transform.position, destination) : 0; } }
        Vector3 destination;

        /// <summary>
        /// Returns true and sets a path for any target, where Unity returns false when the
        /// destination cannot be requested.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        internal void Move()
        {
            velocity = Vector3.zero;
            if (!hasPath) return;
            if (remainingDistance <= stoppingDistance) { hasPath = false; return; }
            Vector3 before = transform.position;
            transform.position = Vector3.MoveTowards(before, destination, speed * Time.deltaTime);
            if (Time.deltaTime > 0) velocity = (transform.position - before) / Time.deltaTime;
        }
    }
}
