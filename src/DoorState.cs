/// <summary>
/// A door is either closed or open.
/// </summary>
public enum DoorState
{
    closed,
    open
}
