// Stand-in for Unity's AnimationState: one clip's settings in an Animation.
namespace UnityEngine
{
    public class AnimationState
    {
        public float speed = 1f;

        public float normalizedTime;
    }
}
