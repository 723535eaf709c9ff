// Stand-in for the Spine runtime's SkeletonData: the skeleton's animations by name.
using System.Collections.Generic;

namespace Spine
{
    public class SkeletonData
    {
        readonly List<string> animationNames;

        public SkeletonData(IEnumerable<string> animationNames)
        {
            this.animationNames = new List<string>(animationNames);
        }

        /// <summary>
        /// Null when the skeleton has no animation of that name.
        /// </summary>
        public Animation FindAnimation(string animationName)
        {
            return animationNames.Contains(animationName) ? new Animation(animationName) : null;
        }
    }
}
