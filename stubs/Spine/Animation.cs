// Stand-in for the Spine runtime's Animation: a name.
namespace Spine
{
    public class Animation
    {
        public Animation(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
