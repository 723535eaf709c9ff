// Stand-in for spine-unity's SkeletonDataAsset: the skeleton's data, here only its animation names.
namespace Spine.Unity
{
    public class SkeletonDataAsset
    {
        readonly string[] animationNames;

        // Stub-only: an asset with these animations.
        public SkeletonDataAsset(params string[] animationNames)
        {
            this.animationNames = animationNames;
        }

        public SkeletonData GetSkeletonData(bool quiet)
        {
            return new SkeletonData(animationNames);
        }
    }
}
