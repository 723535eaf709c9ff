// Stand-in for DOTween's entry point: sequences run by one component on a hidden object that
// survives scene loads.
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static DOTweenComponent runner;

        public static Sequence Sequence()
        {
            if (runner == null)
            {
                var host = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(host);
                runner = host.AddComponent<DOTweenComponent>();
            }
            var sequence = new global::DG.Tweening.Sequence();
            runner.sequences.Add(sequence);
            return sequence;
        }
    }
}
