/*
 * Wraps the base TCP endpoint with a two-byte message header, an authentication handshake and a
 * keep-alive. Every outgoing message is built by generateByteDataByProtocol as type byte, format
 * byte, then payload, and the base class adds the length prefix; VC_RecvBinary reads the type byte
 * and routes each incoming message. After a successful connect the client sends AUTH_REQUEST, the
 * accepting side raises AuthHasRequested and answers with AUTH_RESPONSE, and only then does a
 * successful Connected fire and BINARY traffic get accepted. Think must be called regularly
 * because it drives both the keep-alive and the base socket state machine.
 */
using System;
using System.Net.Sockets;
using TELRELIN.Debug.Loggers;
using tcp = TELRELIN.Network.TcpEndPointBase;

namespace TELRELIN.Network
{
    /// <summary>
    /// エンドポイント。 TCP
    /// </summary>
    public class TcpEndPoint : TcpEndPointBase
    {
        /// <summary>
        /// The enum values are the byte sent at offset 0 of every message, so reordering them
        /// changes the wire format for both peers.
        /// </summary>
        enum PROTOCOL_TYPE : byte { BINARY, KEEPALIVE_PING, KEEPALIVE_PONG, AUTH_REQUEST, AUTH_RESPONSE };
        /// <summary>
        /// Sent at offset 1 of every message; generateByteDataByProtocol and PacketDecode treat all
        /// three values the same way and copy the payload unchanged.
        /// </summary>
        public enum PROTOCOL_FORMAT : byte {  NORMAL,  COMPLESS, RHA };
        EndPointType m_RemoteType;
        int m_RemoteIndex;
        EndPointType m_LocalType;
        int m_LocalIndex;
        object m_PrivateObject;
        PROTOCOL_FORMAT m_format;
        /// <summary>
        /// IDLE waits for the ping interval to pass; WAIT means a ping is outstanding and a pong
        /// must arrive before the timeout.
        /// </summary>
        enum PINGMODE { IDLE, WAIT };

        PINGMODE m_pingmode;
        /// <summary>
        /// Time of the last ping sent or pong received; both keep-alive timers are measured from
        /// it.
        /// </summary>
        DateTime m_keepAliveLastPingTime = DateTime.Now;

        int m_keepAlivePingIntervalTime;
        int m_keepAlivePingTimeOutTime;

        public ulong ID { get; set; }

        /// <summary>
        /// When false, ProcKeepAlive returns at once, so no pings are sent and a missing pong never
        /// closes the link.
        /// </summary>
        bool m_bNeedKeepAlive = true;

        /// <summary>
        /// Set only by a successful handshake in either direction and cleared on disconnect; BINARY
        /// messages are refused while it is false.
        /// </summary>
        bool m_bAuthenticated = false;

        /// <summary>
        /// The base default constructor leaves the socket in SOCKET_NULL, so this endpoint has to
        /// be started with StartConnect.
        /// </summary>
        public TcpEndPoint()
        {
            Initialize();
        }
        /// <summary>
        /// Wraps an already connected client, so the state is SOCKET_CONNECT at once and the
        /// endpoint waits for the peer's AUTH_REQUEST.
        /// </summary>
        public TcpEndPoint(TcpClient dstclient, ulong id)
            : base(dstclient)
        {
            ID = id;
            Initialize();
        }
        public TcpEndPoint(bool bNeedKeepAlive)
        {
            Initialize();
            m_bNeedKeepAlive = bNeedKeepAlive;
        }
        public event EventHandler<ConnectedEventArgs> Connected;
        public event EventHandler<DisconnectedEventArgs> Disconnected;
        public event EventHandler<BinaryReceivedEventArgs> BinaryReceived;
        public event EventHandler<ExceptionEventArgs> Excepted;
        public event EventHandler<AuthHasRequestedArgs> AuthHasRequested;

        protected virtual void OnConnected(ConnectedEventArgs e) { if (Connected != null) Connected(this, e); }
        protected virtual void OnDisConnect(DisconnectedEventArgs e) { if (Disconnected != null) Disconnected(this, e); }
        protected virtual void OnBinaryReceived(BinaryReceivedEventArgs e) { if (BinaryReceived != null) BinaryReceived(this, e); }
        protected virtual void OnException(ExceptionEventArgs e) { if (Excepted != null) Excepted(this, e); }
        protected virtual void OnAuthHasRequested(AuthHasRequestedArgs e) { if (AuthHasRequested != null) AuthHasRequested(this, e); }

        public EndPointType RemoteType
        {
            get { return m_RemoteType; }
            set { m_RemoteType = value; }
        }

        public int RemoteIndex
        {
            get { return m_RemoteIndex; }
            set { m_RemoteIndex = value; }
        }

        public EndPointType LocalType
        {
            get { return m_LocalType; }
            set { m_LocalType = value; }
        }

        public int LocalIndex
        {
            get { return m_LocalIndex; }
            set { m_LocalIndex = value; }
        }

        public object PrivateObject
        {
            get { return m_PrivateObject; }
            set { m_PrivateObject = value; }
        }
        public PROTOCOL_FORMAT Format
        {
            get { return m_format; }
            set { m_format = value; }
        }

        public int keepAlivePingIntervalTime
        {
            get { return m_keepAlivePingIntervalTime; }
            set { m_keepAlivePingIntervalTime = value; }
        }
        public int keepAlivePingTimeOutTime
        {
            get { return m_keepAlivePingTimeOutTime; }
            set { m_keepAlivePingTimeOutTime = value; }
        }
        /// <summary>
        /// Resets the keep-alive to idle with the clock starting now, clears both identities to
        /// Unknown and 0, and sets the defaults: a ping after 5000 ms of quiet and a close 15000 ms
        /// after an unanswered ping.
        /// </summary>
        void Initialize()
        {
            m_keepAliveLastPingTime = DateTime.Now;
            m_pingmode = PINGMODE.IDLE;
            m_RemoteType = EndPointType.Unknown;
            m_RemoteIndex = 0;
            m_LocalType = EndPointType.Unknown;
            m_LocalIndex = 0;
            keepAlivePingIntervalTime = 5000;
            keepAlivePingTimeOutTime = 15000;
        }
        /// <summary>
        /// エンドポイントを切断します
        /// </summary>
        public void Disconnect()
        {
            Close();
        }

        /// <summary>
        /// Called by the base state machine when a connect attempt ends. On success the Connected
        /// event is deferred: this side sends its LocalType and LocalIndex as AUTH_REQUEST, and
        /// Connected fires when the AUTH_RESPONSE arrives. Any other result, such as a timeout, is
        /// reported straight to Connected.
        /// </summary>
        public override void VC_ConnectResult(ConnectedResult result)
        {
            if (result == ConnectedResult.Success)
            {
                //認証を開始する
                SOCKET_AUTH_STRUCT connectiondata = new SOCKET_AUTH_STRUCT(LocalType, LocalIndex);

                byte[] rawdata = new byte[1000];
                int rawdatasize = connectiondata.Pack(ref rawdata);
                byte[] data = new byte[0];
                int datalength = 0;
                generateByteDataByProtocol(ref rawdata, (ushort)rawdatasize, PROTOCOL_TYPE.AUTH_REQUEST, out data, out datalength);
                SendBinaryAsync(data, (ushort)datalength);
            }
            else
            {
                OnConnected(new ConnectedEventArgs(result, this));
            }
        }

        public override void VC_DisConnect(int errorcode)
        {
            // Clearing the flag forces a fresh handshake before BINARY messages are accepted on a
            // later connection.
            m_bAuthenticated = false;
            OnDisConnect(new DisconnectedEventArgs(this));
        }

        public override void VC_Exception(Exception e)
        {
            OnException(new ExceptionEventArgs(e));
        }
        /// <summary>
        /// Every message must carry at least the two header bytes. A rejected message sets
        /// SOCKET_CLOSING and returns false; the base then keeps the packet undelivered, but the
        /// next Think closes the socket. Returning true tells the base the packet was consumed.
        /// </summary>
        public override bool VC_RecvBinary(byte[] binary, int size)
        {
            if (size < 2)
            {
                SetSocketStatus(SOCKSETSTATE.SOCKET_CLOSING);
                Logger.Instance.Notice("Invalid Packet Size:{0}", size);
                return false;
            }
            switch (binary[0])
            {
                case (byte)PROTOCOL_TYPE.BINARY:
                    // A peer that sends data before completing the handshake is disconnected.
                    if (!m_bAuthenticated)
                    {
                        SetSocketStatus(SOCKSETSTATE.SOCKET_CLOSING);
                        Logger.Instance.Notice("Not Authenticated:{0}", binary[0]);
                        return false;
                    }
                    ReceiveProtocolBinary(binary, size);
                    break;
                case (byte)PROTOCOL_TYPE.KEEPALIVE_PING: //Keepalive Ping
                    ReceiveProtocolKeepAlivePing(binary);
                    break;
                case (byte)PROTOCOL_TYPE.KEEPALIVE_PONG: //Keepalive Pong
                    ReceiveProtocolKeepAlivePong(binary);
                    break;
                case (byte)PROTOCOL_TYPE.AUTH_REQUEST:
                    ReceiveProtocolAuthRequest(binary, size);  //Auth Request
                    break;
                case (byte)PROTOCOL_TYPE.AUTH_RESPONSE:  //Auth Response
                    ReceiveProtocolAuthResponse(binary, size);
                    break;
                default:
                    SetSocketStatus(SOCKSETSTATE.SOCKET_CLOSING);
                    Logger.Instance.Notice("Not Impliment Protocol:{0}", binary[0]);
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Strips the two header bytes and applies the peer's verdict: this side's own identity is
        /// overwritten with the values the peer sent, the peer's identity is recorded, and
        /// Connected is raised with the peer's result even on failure, while only Success marks the
        /// endpoint authenticated.
        /// </summary>
        void ReceiveProtocolAuthResponse(byte[] binary, int size)
        {
            byte[] temp = new byte[size - 2];
            Buffer.BlockCopy(binary, 2, temp, 0, size - 2);
            SOCKET_AUTH_RESPONSE_STRUCT response = new SOCKET_AUTH_RESPONSE_STRUCT(temp);
            ConnectedResult connectionResult = (ConnectedResult)response.authresult;
            LocalType = (EndPointType)response.set_localtype;
            LocalIndex = response.set_localindex;
            RemoteType = (EndPointType)response.remotetype;
            RemoteIndex = response.remoteindex;
            m_bAuthenticated = (connectionResult == ConnectedResult.Success);
            OnConnected(new ConnectedEventArgs(connectionResult, this));
        }
        /// <summary>
        /// Runs on the accepting side. The peer's identity is stored before AuthHasRequested is
        /// raised so handlers can inspect it, and a handler rejects the peer by throwing. On
        /// success the response carries result 0 and Connected is raised; on any exception it
        /// carries result 2. The response is sent either way, and on failure the connection is then
        /// closed.
        /// </summary>
        void ReceiveProtocolAuthRequest(byte[] binary, int size)
        {
            byte[] temp = new byte[size - 2];
            Buffer.BlockCopy(binary, 2, temp, 0, size - 2);
            SOCKET_AUTH_STRUCT request = new SOCKET_AUTH_STRUCT(temp);

            RemoteType = (EndPointType)request.localtype;
            RemoteIndex = request.localindex;
            SOCKET_AUTH_RESPONSE_STRUCT response;
            try
            {
                //ここで認証をする
                OnAuthHasRequested(new AuthHasRequestedArgs(this, request));
                response = new SOCKET_AUTH_RESPONSE_STRUCT(0, LocalType, LocalIndex, RemoteType, RemoteIndex);
                m_bAuthenticated = true;
                ConnectedResult connectionResult = ConnectedResult.Success;
                OnConnected(new ConnectedEventArgs(connectionResult, this));
            }
            catch (System.Exception)
            {
                response = new SOCKET_AUTH_RESPONSE_STRUCT(2, LocalType, LocalIndex, EndPointType.Unknown, 0);
                Logger.Instance.Notice("Auth is failed");
            }
            byte[] rawdata = new byte[1024];
            int datasize = response.Pack(ref rawdata);
            byte[] data = new byte[0];
            int dsize = 0;
            generateByteDataByProtocol(ref rawdata, (ushort)datasize, PROTOCOL_TYPE.AUTH_RESPONSE, out data, out dsize);
            this.SendBinaryAsync(data, (ushort)dsize);
            if (response.authresult == 2/*failed*/)
            {
                // CloseConnect only marks the socket as closing; the actual close happens on the
                // next base Think, after the asynchronous send of the rejection has been started.
                CloseConnect();
            }
                
        }

        /// <summary>
        /// Any pong ends the wait regardless of its content and restarts the interval timer from
        /// now.
        /// </summary>
        void ReceiveProtocolKeepAlivePong(byte[] binary)
        {
            m_keepAliveLastPingTime = DateTime.Now;
            m_pingmode = PINGMODE.IDLE;
        }

        /// <summary>
        /// Parses the ping payload after the two header bytes and echoes it back as a
        /// KEEPALIVE_PONG.
        /// </summary>
        void ReceiveProtocolKeepAlivePing(byte[] binary)
        {
            byte[] rawdata = new byte[64];
            SOCKET_PING_STRUCT ping = new SOCKET_PING_STRUCT(binary, 2);
            int datasize = ping.Pack(ref rawdata);
            byte[] data = new byte[0];
            int dsize = 0;
            generateByteDataByProtocol(ref rawdata, (ushort)datasize, PROTOCOL_TYPE.KEEPALIVE_PONG, out data, out dsize);
            SendBinaryAsync(data, (ushort)dsize);
        }
        void ReceiveProtocolBinary(byte[] binary, int size)
        {
            // Byte 1 of the message selects the decoding; PacketDecode strips the two header bytes
            // itself, starting from offset 2.
            PacketDecode((PROTOCOL_FORMAT)binary[1], binary, 1, size);
        }

        /// <summary>
        /// エンドポイントの名前が同じか判別します。
        /// </summary>
        /// <param name="type">エンドポイントの種類</param>
        /// <param name="index">エンドポイントの番号</param>
        /// <returns>同じならtrue</returns>
        public bool Equals(EndPointType type, int index)
        {
            // Compares only this endpoint's own local identity; RemoteEquals does the same for the
            // peer's identity.
            if (m_LocalType == type
                && m_LocalIndex == index)
                return true;
            return false;
        }

        public bool RemoteEquals(EndPointType type, int index)
        {
            if (m_RemoteType == type
                && m_RemoteIndex == index)
                return true;
            return false;
        }
        /// <summary>
        /// エンドポイントの名前が同じか判別します。
        /// </summary>
        /// <param name="endpoint">エンドポイントオブジェクト</param>
        /// <returns>同じならtrue</returns>
        public bool Equals(TcpEndPoint endpoint)
        {
            // Matches when the other endpoint's local identity equals this one's local identity,
            // not its remote one.
            return (Equals(endpoint.m_LocalType, endpoint.m_LocalIndex));
        }
        /// <summary>
        /// Packs the protocol, then sends it synchronously and returns the base send result.
        /// Payloads longer than 65531 bytes return Overflow and nothing is sent; a 65531-byte
        /// payload becomes a 65533-byte message after the header.
        /// </summary>
        public NetworkError SendProtocol(ProtocolBase protcol)
        {
            // プロトコルにデータを詰めて非同期でSendBinaryする
            //プロトコルにデータを詰める
            protcol.Pack();
            if (protcol.Data.Length > 65531)
            {
                return NetworkError.Overflow;
            }
            byte[] data = new byte[0];
            int datasize = 0;
            generateByteDataByProtocol(ref protcol.Data,
                                        (ushort)protcol.Data.Length,
                                        PROTOCOL_TYPE.BINARY,
                                        out data,
                                        out datasize);
            return SendBinary(data, (ushort)datasize);
        }
        /// <summary>
        /// Uses the same framing as SendProtocol, but the send is asynchronous and an oversized
        /// payload is dropped with no error returned.
        /// </summary>
        public void SendProtocolAsync(ProtocolBase protcol)
        {
            // プロトコルにデータを詰めて非同期でSendBinaryする
            //プロトコルにデータを詰める
            protcol.Pack();
            if (protcol.Data.Length > 65531)
            {
                return;
            }
            byte[] data = new byte[0];
            int datasize = 0;
            generateByteDataByProtocol(ref protcol.Data,
                                        (ushort)protcol.Data.Length,
                                        PROTOCOL_TYPE.BINARY,
                                        out data,
                                        out datasize);
            SendBinaryAsync(data, (ushort)datasize);
        }

        /// <summary>
        /// Builds the message as type byte, format byte, then payload; for a 10-byte payload the
        /// result is 12 bytes and lastSize is 12. If the copy throws, the exception is swallowed
        /// and lastSize stays 0.
        /// </summary>
        private void generateByteDataByProtocol(ref byte[] payload, ushort payloadsize,
                                                PROTOCOL_TYPE ptype, 
                                                out byte[] byteData, out int lastSize )
        {
            byteData = new byte[payloadsize + 2];
            byteData[0] = (byte)ptype;
            byteData[1] = (byte)Format;
            lastSize = 0;
            try
            {
                switch (Format)
                {
                    case PROTOCOL_FORMAT.NORMAL:
                        Buffer.BlockCopy(payload, 0, byteData, 2, payloadsize);
                        lastSize = payloadsize + 2;
                        break;
                    case PROTOCOL_FORMAT.COMPLESS:
                        Buffer.BlockCopy(payload, 0, byteData, 2, payloadsize);
                        lastSize = payloadsize + 2;
                        break;
                    case PROTOCOL_FORMAT.RHA:
                        Buffer.BlockCopy(payload, 0, byteData, 2, payloadsize);
                        lastSize = payloadsize + 2;
                        break;
                }
            }
            catch (System.Exception)
            {
            }
        }
        private void PacketEncode(PROTOCOL_TYPE Type,
                                    PROTOCOL_FORMAT fmt, byte[] payload, int size)
        {
            switch (fmt)
            {
                case PROTOCOL_FORMAT.NORMAL:
                    break;
                case PROTOCOL_FORMAT.COMPLESS:
                    break;
                case PROTOCOL_FORMAT.RHA:
                    break;
            }
        }
        /// <summary>
        /// Copies everything after the two header bytes into a new array and raises BinaryReceived
        /// with it, so handlers get their own copy rather than the base's shared read buffer. A
        /// format byte outside the three values matches no case, and the message is dropped without
        /// an event.
        /// </summary>
        private void PacketDecode(PROTOCOL_FORMAT fmt, byte[] src, int index, int size)
        {
            switch (fmt)
            {
                case PROTOCOL_FORMAT.NORMAL:
                    byte[] binary = new byte[size - 2];
                    Buffer.BlockCopy(src, 2, binary, 0, size - 2);
                    OnBinaryReceived(new BinaryReceivedEventArgs(this, binary, size - 2));
                    break;
                case PROTOCOL_FORMAT.COMPLESS:
                    byte[] binary1 = new byte[size - 2];
                    Buffer.BlockCopy(src, 2, binary1, 0, size - 2);
                    OnBinaryReceived(new BinaryReceivedEventArgs(this, binary1, size - 2));
                    break;
                case PROTOCOL_FORMAT.RHA:
                    byte[] binary2 = new byte[size - 2];
                    Buffer.BlockCopy(src, 2, binary2, 0, size - 2);
                    OnBinaryReceived(new BinaryReceivedEventArgs(this, binary2, size - 2));
                    break;
            }
        }

        /// <summary>
        /// Runs once per Think and only acts on a connected endpoint with keep-alive enabled. In
        /// IDLE it sends a ping once the interval has passed and switches to WAIT; in WAIT it
        /// closes if no pong has reset the timer within the timeout. With the defaults and quiet
        /// since 0 ms, the ping goes out just after 5000 ms and the close comes just after 20000 ms
        /// if no pong arrives.
        /// </summary>
        void ProcKeepAlive()
        {
            if (!m_bNeedKeepAlive) return;
            if (SocketStatus != SOCKSETSTATE.SOCKET_CONNECT) return;
            switch (m_pingmode)
            {
                case PINGMODE.IDLE:
                    {
                        TimeSpan span = DateTime.Now - m_keepAliveLastPingTime;
                        if (span.TotalMilliseconds > m_keepAlivePingIntervalTime)
                        {
                            m_pingmode = PINGMODE.WAIT;

                            byte[] temp = new byte[64];
                            SOCKET_PING_STRUCT pingst = new SOCKET_PING_STRUCT();
                            int len = pingst.Pack(ref temp);

                            byte[] data = new byte[0];
                            int dsize = 0;
                            generateByteDataByProtocol(ref temp, (ushort)len, PROTOCOL_TYPE.KEEPALIVE_PING, out data, out dsize);
                            SendBinaryAsync(data, (ushort)dsize);
                            m_keepAliveLastPingTime = DateTime.Now;
                        }
                    }
                    break;
                case PINGMODE.WAIT:
                    {
                        TimeSpan span = DateTime.Now - m_keepAliveLastPingTime;
                        if (span.TotalMilliseconds > m_keepAlivePingTimeOutTime)
                        {
                            Close();
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Keep-alive runs first so that a Close from a timed-out ping is handled by the base in
        /// this same call, which then returns false.
        /// </summary>
        public override bool Think()
        {
            ProcKeepAlive();
            return base.Think();
        }
    }
}
