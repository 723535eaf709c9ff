// Stand-in for Unity's WrapMode.
namespace UnityEngine
{
    public enum WrapMode
    {
        Default,
        Once,
        Loop
    }
}
