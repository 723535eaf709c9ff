// Stand-in for spine-unity's SpineAnimation attribute: an inspector picker of animation names.
using System;

public class SpineAnimationAttribute : Attribute
{
    public SpineAnimationAttribute(string startsWith, string dataField)
    {
    }
}
