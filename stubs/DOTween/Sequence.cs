// Stand-in for DOTween's Sequence: intervals and callbacks run in order, then OnComplete, unless
// it is killed.
using System.Collections.Generic;

namespace DG.Tweening
{
    public class Sequence
    {
        readonly List<(float interval, TweenCallback callback)> steps = new List<(float, TweenCallback)>();

        TweenCallback onComplete;

        float elapsed;

        float stepStart;

        int nextStep;

        bool killed;

        public Sequence AppendInterval(float interval)
        {
            steps.Add((interval, null));
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            steps.Add((0f, callback));
            return this;
        }

        public Sequence OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        /// <summary>
        /// DOTween's Kill takes an optional flag to complete the tween first; this one only marks
        /// the sequence, which its runner drops on the next update.
        /// </summary>
        public void Kill()
        {
            killed = true;
        }

        /// <summary>
        /// True once the sequence has run to its end or was killed.
        /// </summary>
        internal bool Advance(float deltaTime)
        {
            if (killed)
            {
                return true;
            }
            elapsed += deltaTime;
            while (nextStep < steps.Count)
            {
                (float interval, TweenCallback callback) = steps[nextStep];
                if (elapsed < stepStart + interval)
                {
                    return false;
                }
                stepStart += interval;
                nextStep++;
                if (callback != null)
                {
                    callback();
                }
            }
            if (onComplete != null)
            {
                onComplete();
            }
            return true;
        }
    }
}
