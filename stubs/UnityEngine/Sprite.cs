// Stand-in for Unity's Sprite: missing art, so a blank placeholder with a name.
namespace UnityEngine
{
    public class Sprite : Object
    {
        // Stub-only: a named placeholder.
        public Sprite(string name)
        {
            this.name = name;
        }
    }
}
