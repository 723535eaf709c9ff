// Stand-in for Unity's AudioSource, the sound device: it prints what it would play.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Debug.Log("Sound " + clip.name + " at " + position);
        }
    }
}
