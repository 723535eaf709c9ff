using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a quick-time prompt in its text; an empty string shows none.
/// </summary>
public class QTEKeys : MonoBehaviour
{
    public Text promptText;

    public void QTEDraw(string prompt)
    {
        promptText.text = prompt;
    }
}
