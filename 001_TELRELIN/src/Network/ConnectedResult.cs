namespace TELRELIN.Network
{
    /// <summary>
    /// Result of a connect. The auth response carries it as an int: 0 is success, 2 a refused auth.
    /// </summary>
    public enum ConnectedResult
    {
        Success = 0,
        TimeOut = 1,
    }
}
