// Stand-in for spine-unity's SkeletonAnimation: nothing is drawn; its state records what each
// track plays.
using Spine.Unity;
using UnityEngine;

public class SkeletonAnimation : MonoBehaviour
{
    public SkeletonDataAsset skeletonDataAsset;

    public Spine.AnimationState state { get; } = new Spine.AnimationState();
}
