using UnityEngine;

/// <summary>
/// The four eyes of the demonic doors, each carrying a DemonicEye.
/// </summary>
[System.Serializable]
public class Eyes
{
    public GameObject bat;
    public GameObject slag;
    public GameObject monkey;
    public GameObject boss;
}
