/*
 * Event argument types that carry socket events to handlers: a connection result, a disconnection,
 * received bytes, an exception or an incoming authentication request, each tied to the TcpEndPoint
 * involved where one applies.
 */
namespace TELRELIN.Network
{
    using System;

    public class ConnectedEventArgs : EventArgs
    {
        public ConnectedResult result;
        public TcpEndPoint remoteEndPoint;

        public ConnectedEventArgs(ConnectedResult result, TcpEndPoint remoteEndPoint)
        {
            this.result = result;
            this.remoteEndPoint = remoteEndPoint;
        }
    }

    public class DisconnectedEventArgs : EventArgs
    {
        public TcpEndPoint remoteEndPoint;

        public DisconnectedEventArgs(TcpEndPoint remoteEndPoint)
        {
            this.remoteEndPoint = remoteEndPoint;
        }
    }

    public class BinaryReceivedEventArgs : EventArgs
    {
        public byte[] binary;
        /// <summary>
        /// This count is stored apart from binary.Length, so the two need not match, and handlers
        /// should bound their reads by size rather than by the array length.
        /// </summary>
        public int size;
        public TcpEndPoint remoteEndPoint;

        public BinaryReceivedEventArgs(TcpEndPoint remoteEndPoint, byte[] binary, int size)
        {
            this.remoteEndPoint = remoteEndPoint;
            this.binary = binary;
            this.size = size;
        }
    }

    public class ExceptionEventArgs : EventArgs
    {
        public Exception Exception;

        public ExceptionEventArgs(Exception exception)
        {
            this.Exception = exception;
        }
    }

    public class AuthHasRequestedArgs : EventArgs
    {
        public SOCKET_AUTH_STRUCT authparam;
        /// <summary>
        /// This field is private and has no accessor, so handlers cannot read the endpoint from
        /// these args; only authparam is exposed.
        /// </summary>
        private TcpEndPoint self;

        public AuthHasRequestedArgs(TcpEndPoint self, SOCKET_AUTH_STRUCT authparam)
        {
            this.self = self;
            this.authparam = authparam;
        }
    }
}
