// Stand-in for Unity's BoxCollider2D: an axis-aligned box around the object's position.
namespace UnityEngine
{
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        public override Bounds bounds
        {
            get { return new Bounds((Vector2)transform.position + offset, size); }
        }
    }
}
