// Stand-in for Unity's 2D physics, plain: bodies fall and move by their velocity, every collider is a
// circle, and a body's colliders are pushed out of the solid colliders of objects without a body.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1, drag;
        /// <summary>
        /// Unlike Unity, which divides an impulse by the body's mass, this stub adds the force to
        /// the velocity as if the mass were 1 and ignores the mode.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public float radius = 0.5f;

        internal Rigidbody2D body
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody2D>() is Rigidbody2D b) return b;
                return null;
            }
        }

        internal float worldRadius
        {
            get
            {
                float r = radius;
                for (var t = transform; t != null; t = t.parent) r *= t.localScale.x;
                return r;
            }
        }
    }

    public class PolygonCollider2D : Collider2D { }

    public class HingeJoint2D : Component
    {
        public float breakForce = float.PositiveInfinity;
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public ContactPoint2D[] contacts;
    }

    static class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static float Dot(Vector2 a, Vector2 b) => a.x * b.x + a.y * b.y;

        internal static void Step()
        {
            float dt = Time.deltaTime;
            var live = Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToArray();
            foreach (var b in live.OfType<Rigidbody2D>())
                if (b.transform.parent == null)
                {
                    b.velocity = (b.velocity + new Vector2(0, -9.81f * b.gravityScale * dt)) * (1 / (1 + b.drag * dt));
                    b.transform.position += (Vector3)(b.velocity * dt);
                }
            var colliders = live.OfType<Collider2D>().ToArray();
            var before = live.OfType<Rigidbody2D>().ToDictionary(b => b, b => b.velocity);
            foreach (var c in colliders)
            {
                var body = c.body;
                if (body == null) continue;
                var root = c.transform;
                while (root.parent != null) root = root.parent;
                var rb = root.GetComponent<Rigidbody2D>();
                foreach (var o in colliders)
                {
                    if (o.isTrigger || o.body != null) continue;
                    Vector2 d = c.transform.position - o.transform.position;
                    float dist = d.magnitude, r = c.worldRadius + o.worldRadius;
                    if (dist > r + 0.05f)
                    {
                        touching.Remove((c, o));
                        continue;
                    }
                    var normal = dist > 0 ? d * (1 / dist) : new Vector2(0, 1);
                    float into = Dot(rb.velocity, normal);
                    bool enter = touching.Add((c, o));
                    var joint = body.GetComponent<HingeJoint2D>();
                    // Unlike Unity, which breaks a joint on its reaction force, this stub breaks
                    // it when the speed into the surface exceeds breakForce.
                    if (enter && joint && -Dot(before[rb], normal) > joint.breakForce) Object.Destroy(joint);
                    if (dist < r)
                    {
                        root.position += (Vector3)(normal * (r - dist));
                        if (into < 0) rb.velocity -= normal * into;
                    }
                    var collision = new Collision2D
                    {
                        gameObject = o.gameObject,
                        contacts = new[] { new ContactPoint2D { point = (Vector2)o.transform.position + normal * o.worldRadius } }
                    };
                    string message = enter ? "OnCollisionEnter2D" : "OnCollisionStay2D";
                    foreach (var g in new[] { c.gameObject, body.gameObject }.Distinct())
                        foreach (var script in g.components.OfType<MonoBehaviour>().ToArray())
                            Engine.Call(script, message, collision);
                }
            }
        }
    }
}
