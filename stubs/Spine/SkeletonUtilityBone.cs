// Stand-in for spine-unity's SkeletonUtilityBone: its transform is the bone.
using UnityEngine;

public class SkeletonUtilityBone : MonoBehaviour
{
}
