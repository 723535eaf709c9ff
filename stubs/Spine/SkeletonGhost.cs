// Stand-in for spine-unity's SkeletonGhost: the afterimages are not drawn, only switched.
using UnityEngine;

public class SkeletonGhost : MonoBehaviour
{
    public bool ghostingEnabled;
}
