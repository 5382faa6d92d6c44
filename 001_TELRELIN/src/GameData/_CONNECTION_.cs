namespace TELRELIN.GameData {
    /// <summary>
    /// One row per server: the client looks up the log-in server's row and connects to ip:port.
    /// </summary>
    public class _CONNECTION_ : _GAMEDATA_<_CONNECTION_> {
        public string pIP = GetString("ip");
        public ushort wPort = GetUShort("port");
    }
}
