// Stand-in for Unity's AudioClip: a named placeholder with no sound.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        // Stub-only: a named placeholder.
        public AudioClip(string name)
        {
            this.name = name;
        }
    }
}
