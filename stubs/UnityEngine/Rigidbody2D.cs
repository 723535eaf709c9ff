// Stand-in for Unity's Rigidbody2D: a body that is not kinematic moves by its velocity under
// gravity and turns by its angular velocity (degrees a second) each frame.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public float angularVelocity;

        public float gravityScale = 1f;

        public bool isKinematic;

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }
    }
}
