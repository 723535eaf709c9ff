// Stand-in for the Spine runtime's AnimationState: what each track plays.
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        /// <summary>
        /// Ignores loop; unknown names don't throw as in Spine.
        /// </summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry(new Animation(animationName));
            tracks[trackIndex] = entry;
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            tracks.TryGetValue(trackIndex, out TrackEntry entry);
            return entry;
        }
    }
}
