// Stand-in for the Unity engine: bodies, colliders and joints. Bodies move by their velocity on each
// fixed step and Dynamic ones fall; collisions are not simulated: the host delivers contacts.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic, Kinematic, Static
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType;
        public float gravityScale = 1f, drag, mass = 1f;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        /// <summary>
        /// Moves at once, while Unity moves the body on its next physics step.
        /// </summary>
        public void MovePosition(Vector2 target) => position = target;
        public void AddForce(Vector2 force) => velocity += force / mass * Time.fixedDeltaTime;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public Vector3 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        public void MovePosition(Vector3 target) => position = target;
        /// <summary>
        /// Mass is not used, so this acts as on a body of mass 1; Unity divides the force by the
        /// body's mass.
        /// </summary>
        public void AddForce(Vector3 force) => velocity += force * Time.fixedDeltaTime;
    }

    internal static class Physics2D
    {
        private static readonly Vector2 gravity = new Vector2(0, -9.81f);

        // One fixed step: Dynamic bodies gain gravity and lose speed to drag; all but Static move.
        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                if (body.bodyType == RigidbodyType2D.Dynamic)
                    body.velocity = (body.velocity + gravity * body.gravityScale * dt) / (1f + body.drag * dt);
                if (body.bodyType != RigidbodyType2D.Static)
                    body.position += body.velocity * dt;
            }
            // 3D bodies get no gravity or drag, whereas Unity's Rigidbody falls by default.
            foreach (var body in Object.FindObjectsOfType<Rigidbody>())
                body.position += body.velocity * dt;
        }
    }

    public class PhysicsMaterial2D : Object
    {
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public PhysicsMaterial2D sharedMaterial;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class CapsuleCollider2D : Collider2D
    {
    }

    public class Collider : Behaviour
    {
    }

    public class BoxCollider : Collider
    {
    }

    // Built by the host from the other side's collider.
    public class Collision2D
    {
        private readonly Collider2D other;

        public Collision2D(Collider2D other)
        {
            this.other = other;
        }

        public GameObject gameObject => other.gameObject;
        public Transform transform => other.transform;
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;
    }

    public class Collision
    {
        public ContactPoint[] contacts = new ContactPoint[0];
    }

    public class HingeJoint2D : Component
    {
        public Rigidbody2D connectedBody;
    }

    public class TargetJoint2D : Component
    {
        public Vector2 anchor, target;
        public float maxForce, breakForce;
    }

    public class HingeJoint : Component
    {
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        // The nearest enabled BoxCollider whose box (its position and lossyScale) the ray meets.
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            float nearest = maxDistance;
            // Only BoxColliders are tested, as boxes aligned to the world axes whatever their
            // rotation; Unity tests every collider type with its rotation.
            foreach (var box in Object.FindObjectsOfType<BoxCollider>().Where(b => b.enabled))
            {
                Vector3 center = box.transform.position, half = box.transform.lossyScale * 0.5f;
                float near = 0, far = maxDistance;
                for (int axis = 0; axis < 3; axis++)
                {
                    float o = Axis(ray.origin, axis), d = Axis(ray.direction, axis);
                    float min = Axis(center, axis) - Math.Abs(Axis(half, axis)), max = Axis(center, axis) + Math.Abs(Axis(half, axis));
                    if (Math.Abs(d) < 1e-8f)
                    {
                        if (o < min || o > max)
                            far = -1;
                        continue;
                    }
                    float t1 = (min - o) / d, t2 = (max - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < nearest)
                {
                    hit.transform = box.transform;
                    nearest = near;
                }
            }
            return hit.transform != null;
        }

        private static float Axis(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;
    }
}
