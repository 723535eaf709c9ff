// Stand-in for Unity's Collider2D.
namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;

        public Vector2 offset;

        public abstract Bounds bounds { get; }

        /// <summary>
        /// The body on this object or the nearest parent.
        /// </summary>
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                Rigidbody2D[] bodies = GetComponentsInParent<Rigidbody2D>();
                return bodies.Length == 0 ? null : bodies[0];
            }
        }
    }
}
