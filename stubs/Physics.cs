// Stand-in for Unity's physics. Nothing is simulated: the host reports contacts with SendMessage,
// bodies hold what they are told, and Raycast tests the active box colliders.
using System;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionY = 4,
        FreezeRotationX = 16,
        FreezeRotationZ = 64
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public RigidbodyConstraints constraints;
        public float drag;
        public bool useGravity = true;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    /// <summary>An axis-aligned box of the given size about the object's position.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
    }

    public class CapsuleCollider : Collider { }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point, normal;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float nearest = float.PositiveInfinity;
            Vector3 d = direction.normalized;
            foreach (BoxCollider box in Engine.Active().SelectMany(g => g.components).OfType<BoxCollider>().Where(b => b.enabled))
            {
                // The box sits in world units at position plus center and ignores the object's
                // rotation and scale, whereas Unity applies the transform to a BoxCollider's
                // center and size.
                Vector3 min = box.transform.position + box.center - box.size * 0.5f, max = min + box.size;
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                int face = 0;
                for (int axis = 0; axis < 3; axis++)
                {
                    if (d[axis] == 0)
                    {
                        if (origin[axis] < min[axis] || origin[axis] > max[axis])
                            exit = float.NegativeInfinity;
                        continue;
                    }
                    float t1 = (min[axis] - origin[axis]) / d[axis], t2 = (max[axis] - origin[axis]) / d[axis];
                    if (Math.Min(t1, t2) > enter)
                    {
                        enter = Math.Min(t1, t2);
                        face = axis;
                    }
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter <= exit && enter > 0 && enter < nearest)
                {
                    nearest = enter;
                    Vector3 normal = Vector3.zero;
                    normal[face] = -Math.Sign(d[face]);
                    hitInfo = new RaycastHit { collider = box, point = origin + d * enter, normal = normal };
                }
            }
            return nearest < float.PositiveInfinity;
        }
    }
}
