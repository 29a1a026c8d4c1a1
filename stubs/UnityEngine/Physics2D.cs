// Stands in for the Unity engine: plain 2D physics with axis-aligned boxes, stepped each frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        public float gravityScale = 1f;

        // An impulse changes velocity by force over mass.
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force * (1f / mass);
    }

    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
        public bool isTrigger;

        internal Vector2 Center => (Vector2)transform.position + Scaled(offset);
        internal Vector2 Half
        {
            get
            {
                Vector2 s = Scaled(size);
                return new Vector2(Math.Abs(s.x) / 2, Math.Abs(s.y) / 2);
            }
        }

        Vector2 Scaled(Vector2 v) => new Vector2(v.x * transform.lossyScale.x, v.y * transform.lossyScale.y);
    }

    public class BoxCollider2D : Collider2D { }

    /// <summary>
    /// Collides as a plain box of its size, unlike Unity's capsule, whose ends are rounded.
    /// </summary>
    public class CapsuleCollider2D : Collider2D { }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static void Step()
        {
            float dt = Time.deltaTime;
            List<GameObject> scene = Engine.objects.Where(g => g.Alive && g.activeInHierarchy).ToList();
            List<Collider2D> colliders = scene.SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();
            // Solid colliders with no body, such as the ground.
            List<Collider2D> walls = colliders.Where(c => !c.isTrigger && c.GetComponent<Rigidbody2D>() == null).ToList();
            // Bodies are pushed only out of colliders without a Rigidbody2D, so two bodies pass
            // through each other, unlike Unity.
            foreach (Rigidbody2D body in scene.Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                body.velocity.y += -9.81f * body.gravityScale * dt;
                body.transform.position += (Vector3)(body.velocity * dt);
                Collider2D own = colliders.FirstOrDefault(c => c.gameObject == body.gameObject && !c.isTrigger);
                if (own != null)
                {
                    foreach (Collider2D wall in walls)
                        Separate(body, own, wall);
                }
            }

            // A pair that starts to touch, or touches again after a collider was off, sends its message to both.
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (colliders[i].gameObject != colliders[j].gameObject && Overlap(colliders[i], colliders[j], 0.01f, out _, out _))
                        now.Add((colliders[i], colliders[j]));
                }
            }
            foreach ((Collider2D a, Collider2D b) in now.Where(p => !contacts.Contains(p)))
            {
                // Only Enter messages are sent. No Stay or Exit message is sent, unlike Unity.
                Send(a, b);
                Send(b, a);
            }
            contacts = now;
        }

        static void Send(Collider2D to, Collider2D other)
        {
            foreach (MonoBehaviour b in to.gameObject.GetComponents<MonoBehaviour>())
            {
                // Any touching pair gets a message, even two colliders with no Rigidbody2D, unlike
                // Unity, which needs a body on at least one of them.
                if (to.isTrigger || other.isTrigger)
                    b.Call("OnTriggerEnter2D", other);
                else
                    b.Call("OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject });
            }
        }

        static bool Overlap(Collider2D a, Collider2D b, float margin, out float dx, out float dy)
        {
            dx = a.Half.x + b.Half.x - Math.Abs(a.Center.x - b.Center.x);
            dy = a.Half.y + b.Half.y - Math.Abs(a.Center.y - b.Center.y);
            return dx > -margin && dy > -margin;
        }

        // Pushes the body out along the shallower axis, and zeroes its velocity into the surface.
        static void Separate(Rigidbody2D body, Collider2D own, Collider2D wall)
        {
            if (!Overlap(own, wall, 0f, out float dx, out float dy))
                return;
            if (dy <= dx)
            {
                float side = own.Center.y >= wall.Center.y ? 1 : -1;
                body.transform.position += new Vector3(0, side * dy);
                if (body.velocity.y * side < 0)
                    body.velocity.y = 0;
            }
            else
            {
                float side = own.Center.x >= wall.Center.x ? 1 : -1;
                body.transform.position += new Vector3(side * dx, 0);
                if (body.velocity.x * side < 0)
                    body.velocity.x = 0;
            }
        }
    }
}
