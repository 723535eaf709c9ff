// Stand-in for Unity's UI Text: the text it would show.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}
