// Stand-in for Unity's legacy Animation component: it records the clip it plays and each clip's
// speed and time; nothing moves.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        public WrapMode wrapMode;

        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        string playing;

        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out AnimationState state))
                {
                    state = new AnimationState();
                    states[name] = state;
                }
                return state;
            }
        }

        public bool Play(string animation)
        {
            playing = animation;
            this[animation].normalizedTime = 0f;
            return true;
        }

        public bool IsPlaying(string name)
        {
            return playing == name;
        }
    }
}
