namespace TELRELIN.Network
{
    /// <summary>
    /// Kind of the program on each end of a connection, exchanged in the auth packets as an int.
    /// </summary>
    public enum EndPointType
    {
        Unknown = 0,
    }
}
