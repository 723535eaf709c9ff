// Stand-in for the Spine runtime's TrackEntry: the animation a track plays.
namespace Spine
{
    public class TrackEntry
    {
        public TrackEntry(Animation animation)
        {
            Animation = animation;
        }

        public Animation Animation { get; }
    }
}
