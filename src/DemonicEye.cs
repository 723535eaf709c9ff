using UnityEngine;

/// <summary>
/// One eye of the demonic doors. The level closes it once its boss is beaten.
/// </summary>
public class DemonicEye : MonoBehaviour
{
    public EyeState state;
    public EyeSprites eyeSprites;

    void Update()
    {
        if (state == EyeState.closed)
        {
            GetComponent<SpriteRenderer>().sprite = eyeSprites.closed;
        }
    }
}
