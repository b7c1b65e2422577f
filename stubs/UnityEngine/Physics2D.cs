// Stands in for the Unity engine's 2D physics, kept plain: bodies move by their velocity, with no
// gravity and no contact response; colliders are boxes on their object's position; rays, points
// and overlaps are tested against them, and overlaps are sent to the scripts as contacts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezeAll = 7
    }

    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public float mass = 1;
        public Vector2 velocity;
        public float angularVelocity;
        public RigidbodyConstraints2D constraints;

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity += force * Share(mode);
        }

        public void AddTorque(float torque, ForceMode2D mode)
        {
            angularVelocity += torque * Share(mode);
        }

        // An impulse acts at once, a force over the frame.
        float Share(ForceMode2D mode)
        {
            return (mode == ForceMode2D.Impulse ? 1 : Time.deltaTime) / mass;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;

        public abstract Bounds bounds { get; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        public override Bounds bounds { get { return new Bounds(transform.position, new Vector3(size.x, size.y)); } }
    }

    public class Collision2D
    {
        public Collider2D collider;
        public Vector2 relativeVelocity;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public struct JointMotor2D
    {
        public float motorSpeed;
    }

    // Keeps its motor; the wheels are not turned.
    public class WheelJoint2D : Behaviour
    {
        public bool useMotor;
        public JointMotor2D motor;
    }

    public static class Physics2D
    {
        // Every layer but Ignore Raycast (2).
        public const int DefaultRaycastLayers = ~(1 << 2);

        // The pairs of colliders that overlapped in the last frame.
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        // The nearest collider on the mask that the ray crosses within the distance, leaving out
        // the one it starts in.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit2D hit = new RaycastHit2D();
            foreach (Collider2D collider in Colliders(layerMask))
            {
                Bounds box = collider.bounds;
                if (false == Contains(box, origin))
                {
                    float near = 0;
                    float far = distance;
                    if (Cross(origin.x, direction.x, box.center.x, box.extents.x, ref near, ref far) && Cross(origin.y, direction.y, box.center.y, box.extents.y, ref near, ref far))
                    {
                        hit.collider = collider;
                        distance = near;
                    }
                }
            }
            return hit;
        }

        public static Collider2D OverlapPoint(Vector2 point, int layerMask)
        {
            return Colliders(layerMask).FirstOrDefault(collider => Contains(collider.bounds, point));
        }

        // Narrows the part of the ray that lies within the box along one axis; false when none is
        // left.
        static bool Cross(float origin, float direction, float center, float extent, ref float near, ref float far)
        {
            if (direction == 0)
            {
                return Math.Abs(origin - center) <= extent;
            }
            float a = (center - extent - origin) / direction;
            float b = (center + extent - origin) / direction;
            near = Math.Max(near, Math.Min(a, b));
            far = Math.Min(far, Math.Max(a, b));
            return near <= far;
        }

        static bool Contains(Bounds box, Vector2 point)
        {
            return Math.Abs(point.x - box.center.x) <= box.extents.x && Math.Abs(point.y - box.center.y) <= box.extents.y;
        }

        static IEnumerable<Collider2D> Colliders(int layerMask)
        {
            return GameObject.scene.Where(o => o.activeSelf && (layerMask & (1 << o.layer)) != 0)
                .SelectMany(o => o.components.OfType<Collider2D>()).Where(collider => collider.enabled);
        }

        // Moves the bodies that are not frozen, then sends the contacts: for two colliders that
        // overlap, OnTriggerEnter2D on the first frame and OnTriggerStay2D on each where either
        // is a trigger, else OnCollisionEnter2D on the first frame.
        internal static void Simulate()
        {
            foreach (Rigidbody2D body in GameObject.scene.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<Rigidbody2D>()))
            {
                if (body.constraints != RigidbodyConstraints2D.FreezeAll)
                {
                    body.transform.position += new Vector3(body.velocity.x, body.velocity.y) * Time.deltaTime;
                    body.transform.rotation.eulerAngles.z += body.angularVelocity * Time.deltaTime;
                }
            }

            List<Collider2D> colliders = Colliders(~0).ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i];
                    Collider2D b = colliders[j];
                    Bounds boxA = a.bounds;
                    Bounds boxB = b.bounds;
                    if (a.gameObject == b.gameObject || Math.Abs(boxA.center.x - boxB.center.x) >= boxA.extents.x + boxB.extents.x || Math.Abs(boxA.center.y - boxB.center.y) >= boxA.extents.y + boxB.extents.y)
                    {
                        continue;
                    }
                    now.Add((a, b));
                    bool isFirst = false == touching.Contains((a, b));
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (isFirst)
                        {
                            a.gameObject.Send("OnTriggerEnter2D", b);
                            b.gameObject.Send("OnTriggerEnter2D", a);
                        }
                        a.gameObject.Send("OnTriggerStay2D", b);
                        b.gameObject.Send("OnTriggerStay2D", a);
                    }
                    else if (isFirst)
                    {
                        Vector2 relative = Velocity(a) - Velocity(b);
                        a.gameObject.Send("OnCollisionEnter2D", new Collision2D { collider = b, relativeVelocity = relative });
                        b.gameObject.Send("OnCollisionEnter2D", new Collision2D { collider = a, relativeVelocity = -relative });
                    }
                }
            }
            touching = now;
        }

        static Vector2 Velocity(Collider2D collider)
        {
            Rigidbody2D body = collider.GetComponent<Rigidbody2D>();
            return body == null ? Vector2.zero : body.velocity;
        }
    }
}
