// Stand-in for Unity's SpriteRenderer: nothing is drawn; bounds are centred on the object.
namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public bool enabled = true;

        public Sprite sprite;

        public Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }
}
