// Stand-in for the Unity engine, not Unity: a plain 2D physics step with boxes, gravity, push-out,
// friction and contact messages, and the 3D body that JoystickPlayerExample pushes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public enum ForceMode2D { Force, Impulse }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
        public Vector2 velocity;
        public float gravityScale = 1;
        public float mass = 1;

        public bool isKinematic
        {
            get => bodyType == RigidbodyType2D.Kinematic;
            set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic;
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += force / mass * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            float scale = mode == ForceMode.Force || mode == ForceMode.Acceleration ? Time.fixedDeltaTime : 1;
            velocity += force * (mode == ForceMode.Force || mode == ForceMode.Impulse ? scale / mass : scale);
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal abstract Vector2 HalfSize { get; }

        internal Vector2 Centre => (Vector2)transform.position + (Vector2)Vector3.Scale(offset, transform.lossyScale);

        /// <summary>
        /// Extent and Centre ignore the transform's rotation, so a collider here always stays lined
        /// up with the world axes, unlike Unity, whose colliders turn with their transform.
        /// </summary>
        internal Vector2 Extent
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return new Vector2(HalfSize.x * Math.Abs(scale.x), HalfSize.y * Math.Abs(scale.y));
            }
        }

        // As in Unity, a collider belongs to the nearest Rigidbody2D at or above it.
        internal Rigidbody2D Body => GetComponentInParent<Rigidbody2D>();

        public Vector2 ClosestPoint(Vector2 position)
        {
            Vector2 c = Centre, e = Extent;
            return new Vector2(Math.Clamp(position.x, c.x - e.x, c.x + e.x), Math.Clamp(position.y, c.y - e.y, c.y + e.y));
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 HalfSize => size / 2;
    }

    // Counts as its bounding square.
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 HalfSize => new Vector2(radius, radius);
    }

    // A flat segment one unit wide.
    public class EdgeCollider2D : Collider2D
    {
        internal override Vector2 HalfSize => new Vector2(0.5f, 0);
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject => collider.gameObject;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics2D
    {
        const float Friction = 0.4f;
        internal static Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1) =>
            Host.Live<Collider2D>().Where(c => c.enabled && (layerMask & 1 << c.gameObject.layer) != 0
                && Vector2.Distance(c.ClosestPoint(point), point) <= radius).ToArray();

        static bool IsDynamic(Rigidbody2D body) => body != null && body.bodyType == RigidbodyType2D.Dynamic;

        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            foreach (Rigidbody2D body in Host.Live<Rigidbody2D>())
            {
                if (body.bodyType == RigidbodyType2D.Dynamic)
                {
                    body.velocity.y -= 9.81f * body.gravityScale * dt;
                }
                if (body.bodyType != RigidbodyType2D.Static)
                {
                    body.transform.position += (Vector3)(body.velocity * dt);
                }
            }
            // A Rigidbody here moves only by its own velocity and never gains gravity, unlike
            // Unity, where a Rigidbody falls under gravity by default.
            foreach (Rigidbody body in Host.Live<Rigidbody>())
            {
                body.transform.position += body.velocity * dt;
            }
            // Contacts are found from the positions before any push-out; colliders of one body never touch.
            List<Collider2D> colliders = Host.Live<Collider2D>().Where(c => c.enabled).ToList();
            Dictionary<Collider2D, Rigidbody2D> bodies = colliders.ToDictionary(c => c, c => c.Body);
            var now = new Dictionary<(Collider2D, Collider2D), bool>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D bodyA = bodies[a], bodyB = bodies[b];
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (bodyA != bodyB && Overlap(a, b, out _, out _) && (trigger || IsDynamic(bodyA) || IsDynamic(bodyB)))
                    {
                        now[(a, b)] = trigger;
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in now.Where(p => !p.Value).Select(p => p.Key))
            {
                if (Overlap(a, b, out Vector2 gap, out Vector2 overlap))
                {
                    Rigidbody2D bodyA = bodies[a], bodyB = bodies[b];
                    float share = IsDynamic(bodyA) && IsDynamic(bodyB) ? 0.5f : 1;
                    bool alongX = overlap.x < overlap.y;
                    float push = (alongX ? overlap.x * Math.Sign(gap.x) : overlap.y * Math.Sign(gap.y)) * share;
                    PushOut(bodyA, alongX, -push);
                    PushOut(bodyB, alongX, push);
                }
            }
            var before = contacts;
            contacts = now;
            foreach (var pair in now)
            {
                Tell(pair.Key, pair.Value, before.ContainsKey(pair.Key) ? "Stay" : "Enter");
            }
            foreach (var pair in before.Where(p => !now.ContainsKey(p.Key)))
            {
                Tell(pair.Key, pair.Value, "Exit");
            }
        }

        static bool Overlap(Collider2D a, Collider2D b, out Vector2 gap, out Vector2 overlap)
        {
            gap = b.Centre - a.Centre;
            overlap = a.Extent + b.Extent - new Vector2(Math.Abs(gap.x), Math.Abs(gap.y));
            return overlap.x > 0 && overlap.y > 0;
        }

        // Pushes a Dynamic body out; it loses its velocity toward the other, and slides with friction
        // on what it stands on.
        static void PushOut(Rigidbody2D body, bool alongX, float distance)
        {
            if (!IsDynamic(body) || distance == 0)
            {
                return;
            }
            if (alongX)
            {
                body.transform.position += new Vector3(distance, 0);
                body.velocity.x = body.velocity.x * distance < 0 ? 0 : body.velocity.x;
                return;
            }
            body.transform.position += new Vector3(0, distance);
            if (body.velocity.y * distance < 0)
            {
                float slow = Math.Min(Math.Abs(body.velocity.x), Friction * Math.Abs(body.velocity.y));
                body.velocity.x -= Math.Sign(body.velocity.x) * slow;
                body.velocity.y = 0;
            }
        }

        static void Tell((Collider2D a, Collider2D b) pair, bool trigger, string phase)
        {
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
            Host.SendAll(pair.a.gameObject, message, trigger ? pair.b : new Collision2D { collider = pair.b });
            Host.SendAll(pair.b.gameObject, message, trigger ? pair.a : new Collision2D { collider = pair.a });
        }
    }
}
