/// <summary>
/// An eye is open or closed; DemonicEye shows its closed sprite only in the closed state.
/// </summary>
public enum EyeState
{
    open,
    closed
}
