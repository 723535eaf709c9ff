// Stand-in for Unity's Collision2D: what a collision message is told of the other side.
namespace UnityEngine
{
    public class Collision2D
    {
        internal Collision2D(Collider2D other)
        {
            gameObject = other.gameObject;
        }

        public GameObject gameObject { get; }
    }
}
