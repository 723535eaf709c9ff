// Stand-in for Unity's SerializeField attribute: Instantiate copies such a field.
using System;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }
}
