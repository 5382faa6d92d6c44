using System.Net.Sockets;

namespace TELRELIN.Network
{
    public partial class Listener
    {
        /// <summary>
        /// Wraps an accepted client in the endpoint that Think and the Accepted event hand on.
        /// </summary>
        protected virtual TcpEndPoint CreateTcpEndPoint(TcpClient client, ulong id)
        {
            return new TcpEndPoint(client, id);
        }
    }
}
