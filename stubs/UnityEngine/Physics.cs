// Stand-in for the Unity engine (not Unity itself): plain 2D physics, no physics engine. Gravity
// and velocity move Dynamic bodies; contacts are sent by the host.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType;

        /// <summary>For a mass of 1.</summary>
        public void AddForce(Vector2 force) => velocity = velocity + force * 0.02f;

        internal void Step()
        {
            if (bodyType != RigidbodyType2D.Dynamic) return;
            velocity.y -= 9.81f * Time.deltaTime;
            transform.position = transform.position + (Vector3)(velocity * Time.deltaTime);
        }
    }

    public class Collider2D : Behaviour { }

    public class CapsuleCollider2D : Collider2D { }

    public class Collision2D
    {
        public readonly GameObject gameObject;

        public Collision2D(GameObject other) { gameObject = other; }

        public Transform transform => gameObject.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        /// <summary>
        /// The nearest live object with an enabled Collider2D whose position lies on the ray within
        /// its length: each collider is a point half a unit wide.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            var hit = new RaycastHit2D();
            float nearest = float.MaxValue;
            foreach (var collider in Engine.Live().Select(o => o.GetComponent<Collider2D>()).Where(c => c != null && c.enabled))
            {
                float dx = collider.transform.position.x - origin.x, dy = collider.transform.position.y - origin.y;
                float along = dx * direction.x + dy * direction.y;
                if (along >= 0 && along <= distance && along < nearest && Math.Abs(dx * direction.y - dy * direction.x) <= 0.25f)
                {
                    hit.collider = collider;
                    nearest = along;
                }
            }
            return hit;
        }
    }
}
