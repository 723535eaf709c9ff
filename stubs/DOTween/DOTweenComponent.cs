// Stand-in for DOTween's updater: it moves every running sequence on by the frame's scaled time.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    class DOTweenComponent : MonoBehaviour
    {
        internal readonly List<Sequence> sequences = new List<Sequence>();

        void Update()
        {
            foreach (Sequence sequence in sequences.ToArray())
            {
                if (sequence.Advance(Time.deltaTime))
                {
                    sequences.Remove(sequence);
                }
            }
        }
    }
}
