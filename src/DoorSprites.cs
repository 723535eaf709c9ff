/*
 * Holds the demonic doors' closed and open sprites, which the level sets.
 */
using UnityEngine;

[System.Serializable]
public class DoorSprites
{
    public Sprite closed;
    public Sprite open;
}
