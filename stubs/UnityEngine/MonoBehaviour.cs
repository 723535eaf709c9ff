// Stand-in for Unity's MonoBehaviour: the base of scripts, whose messages the frame loop calls.
namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
