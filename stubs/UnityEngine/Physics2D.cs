// Stand-in for Unity's Physics2D with box colliders only: raycasts, bodies that move by their
// velocity under gravity, and the contact messages of colliders that start or stop touching.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, whose raycasts by default also hit triggers and the collider the ray starts
    /// in, this stub skips both, and every collider is treated as its axis-aligned bounds, so a
    /// rotated box is tested as if unrotated.
    /// </summary>
    public static class Physics2D
    {
        const float touchDistance = 0.01f;

        static readonly Vector2 gravity = new Vector2(0f, -9.81f);

        static readonly bool[,] ignoredLayers = new bool[32, 32];

        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            ignoredLayers[layer1, layer2] = ignore;
            ignoredLayers[layer2, layer1] = ignore;
        }

        /// <summary>
        /// The nearest non-trigger collider on the mask's layers along the ray; a collider that
        /// holds the origin is not hit.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var nearest = new RaycastHit2D();
            if (direction.magnitude == 0f)
            {
                return nearest;
            }
            Vector2 unit = direction.normalized;
            foreach (Collider2D collider in Colliders())
            {
                Bounds bounds = collider.bounds;
                if (collider.isTrigger || (layerMask & (1 << collider.gameObject.layer)) == 0 || Holds(bounds, origin))
                {
                    continue;
                }
                float enter = 0f;
                float exit = distance;
                Vector2 normal = Vector2.zero;
                if (Slab(origin.x, unit.x, bounds.min.x, bounds.max.x, ref enter, ref exit, Vector2.right, ref normal)
                    && Slab(origin.y, unit.y, bounds.min.y, bounds.max.y, ref enter, ref exit, Vector2.up, ref normal)
                    && (!nearest || enter < nearest.distance))
                {
                    nearest = new RaycastHit2D { collider = collider, point = origin + unit * enter, normal = normal, distance = enter };
                }
            }
            return nearest;
        }

        static bool Holds(Bounds bounds, Vector2 point)
        {
            return point.x >= bounds.min.x && point.x <= bounds.max.x && point.y >= bounds.min.y && point.y <= bounds.max.y;
        }

        // Clips the ray's span [enter, exit] to one axis of the box; the normal is that of the last face entered.
        static bool Slab(float origin, float direction, float min, float max, ref float enter, ref float exit, Vector2 axis, ref Vector2 normal)
        {
            if (direction == 0f)
            {
                return origin >= min && origin <= max;
            }
            float near = ((direction > 0f ? min : max) - origin) / direction;
            float far = ((direction > 0f ? max : min) - origin) / direction;
            if (near > enter)
            {
                enter = near;
                normal = axis * (direction > 0f ? -1f : 1f);
            }
            exit = Mathf.Min(exit, far);
            return enter <= exit;
        }

        static List<Collider2D> Colliders()
        {
            return new List<Collider2D>(Object.FindObjectsOfType<Collider2D>()).FindAll(collider => collider.enabled);
        }

        internal static void Simulate()
        {
            float deltaTime = Time.deltaTime;
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                if (!body.isKinematic)
                {
                    // Velocity is integrated with no collision response, so unlike in Unity,
                    // bodies pass through colliders; touching only produces the messages below.
                    body.velocity += gravity * body.gravityScale * deltaTime;
                    body.position += body.velocity * deltaTime;
                    body.transform.rotation *= Quaternion.Euler(0f, 0f, body.angularVelocity * deltaTime);
                }
            }
            DeliverContacts();
        }

        static void DeliverContacts()
        {
            List<Collider2D> colliders = Colliders();
            List<Bounds> bounds = colliders.ConvertAll(collider => collider.bounds);
            List<bool> hasBody = colliders.ConvertAll(collider => collider.attachedRigidbody != null);
            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i];
                    Collider2D b = colliders[j];
                    if (a.gameObject != b.gameObject && !ignoredLayers[a.gameObject.layer, b.gameObject.layer]
                        && (hasBody[i] || hasBody[j]) && Touch(bounds[i], bounds[j]))
                    {
                        touching.Add((a, b));
                        if (!contacts.Contains((a, b)))
                        {
                            if (a.isTrigger || b.isTrigger)
                            {
                                Send(a, "OnTriggerEnter2D", b);
                                Send(b, "OnTriggerEnter2D", a);
                            }
                            else
                            {
                                Send(a, "OnCollisionEnter2D", new Collision2D(b));
                                Send(b, "OnCollisionEnter2D", new Collision2D(a));
                            }
                        }
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in contacts)
            {
                // Only trigger pairs get an exit message here, whereas Unity also sends
                // OnCollisionExit2D when solid colliders part; this stub never sends the Stay
                // messages.
                if (!touching.Contains((a, b)) && (a.isTrigger || b.isTrigger))
                {
                    Send(a, "OnTriggerExit2D", b);
                    Send(b, "OnTriggerExit2D", a);
                }
            }
            contacts = touching;
        }

        static bool Touch(Bounds a, Bounds b)
        {
            return a.min.x <= b.max.x + touchDistance && b.min.x <= a.max.x + touchDistance
                && a.min.y <= b.max.y + touchDistance && b.min.y <= a.max.y + touchDistance;
        }

        // A collider's messages go to its object and to the object of the body it belongs to.
        static void Send(Collider2D collider, string message, object other)
        {
            SendTo(collider.gameObject, message, other);
            Rigidbody2D body = collider.attachedRigidbody;
            if (body != null && body.gameObject != collider.gameObject)
            {
                SendTo(body.gameObject, message, other);
            }
        }

        static void SendTo(GameObject target, string message, object other)
        {
            if (!target.destroyed)
            {
                foreach (Component component in target.components.ToArray())
                {
                    if (component is MonoBehaviour)
                    {
                        Engine.Call(component, message, other);
                    }
                }
            }
        }
    }
}
