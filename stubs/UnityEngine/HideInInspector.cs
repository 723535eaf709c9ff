// Stand-in for Unity's HideInInspector attribute.
using System;

namespace UnityEngine
{
    public class HideInInspector : Attribute
    {
    }
}
