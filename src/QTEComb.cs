public class QTEComb
{
    /// <summary>
    /// Counts the upgrades the heroes have picked up.
    /// </summary>
    public static int gameResult;
}
