// Stand-in for Unity's RaycastHit2D: true when the ray hit something.
namespace UnityEngine
{
    public struct RaycastHit2D
    {
        public Collider2D collider;

        public Vector2 point;

        public Vector2 normal;

        public float distance;

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }
}
