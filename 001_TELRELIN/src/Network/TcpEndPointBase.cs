/*
 * Implements a polled TCP endpoint whose socket is driven by a state machine in Think and whose
 * messages are framed with a two-byte length prefix. StartConnect only records the target;
 * repeated Think calls then start the connect, wait for it, read incoming data through RecvStream
 * and tear the socket down on close. Incoming bytes pass through a small read state machine (IDLE,
 * SIZE, DATA, READING) that survives partial reads across calls and hands each complete message to
 * VC_RecvBinary. Subclasses hook in through the virtual VC_ methods, and after a close the
 * endpoint returns to SOCKET_NULL with a fresh TcpClient so it can be reused.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using TELRELIN.Debug.Loggers;

namespace TELRELIN.Network
{
    /// <summary>
    /// TCPソケットプロトコルの基本実装。
    /// </summary>
    public class TcpEndPointBase
    {
        /// <summary>
        /// Only Think carries out the work tied to a state; other methods merely set a state, so a
        /// socket marked closing is actually closed on the next Think.
        /// </summary>
        public enum SOCKSETSTATE
        {
            SOCKET_NULL,
            SOCKET_CREATE,
            SOCKET_PRECONNECTING,
            SOCKET_CONNECTING,
            SOCKET_CONNECT,
            SOCKET_CLOSING,
            SOCKET_ERRORCLOSING
        };

        TcpClient m_socket;

        string m_RemoteConnectingIP;
        ushort m_RemoteConnectingPort;
        /// <summary>
        /// Start time of the current connect attempt; retries after a failed attempt keep this
        /// value, so the timeout covers all attempts together.
        /// </summary>
        public DateTime m_ConnectStartTime;
        int m_ConnectTimeOutTime;

        SOCKSETSTATE m_socketstate;

        //streamreader
        enum READSTATE { IDLE, SIZE, DATA, READING };
        /// <summary>
        /// IDLE expects a new length prefix, SIZE holds one byte of it, DATA expects the body, and
        /// READING holds a partly received or undelivered body.
        /// </summary>
        READSTATE m_readstate;
        byte[] readpacketsizebuffer;
        int readpacketsize;
        /// <summary>
        /// 65535 bytes is the largest length a two-byte prefix can state, so any body fits.
        /// </summary>
        byte[] readpacketbuffer;
        int readpacketbufferpos;

        IAsyncResult m_Aysncs;

        //!コンストラクタ
        public TcpEndPointBase()
            : this(new TcpClient())
        {
            // The chained constructor sets SOCKET_CONNECT for accepted sockets; a new unconnected
            // client must start in SOCKET_NULL so that StartConnect is allowed.
            m_socketstate = SOCKSETSTATE.SOCKET_NULL;
        }
        public TcpEndPointBase(TcpClient dstclient)
        {
            m_socket = dstclient;
            // Disables Nagle batching so small messages go out without delay.
            m_socket.NoDelay = true;
            m_readstate = READSTATE.IDLE;
            m_socketstate = SOCKSETSTATE.SOCKET_CONNECT;
            readpacketsizebuffer = new byte[2];
            readpacketbuffer = new byte[65535];
            readpacketbufferpos = 0;
            readpacketsize = 0;
        }

        public SOCKSETSTATE SocketStatus
        {
            get
            {
                return m_socketstate;
            }
        }
        /// <summary>
        /// Takes the upper 32 bits of the id (dividing by 65536 twice is a 32-bit right shift) and
        /// turns their bytes, in machine byte order, into an IPv4 address; the lower 32 bits are
        /// ignored.
        /// </summary>
        public string GetRemoteIPAddress(ulong id)
        {
            return (new IPAddress(BitConverter.GetBytes((uint)(id/65536/65536)))).ToString();
        }
        public bool IsConnect()
        {
            return IsConnected;
        }
        public bool IsConnected
        {
            get
            {
                return ( SocketStatus == SOCKSETSTATE.SOCKET_CONNECT );
            }
        }
        /// <summary>
        /// The hook is called on every call, even when the state does not change.
        /// </summary>
        protected void SetSocketStatus(SOCKSETSTATE next)
        {
            SOCKSETSTATE cur = m_socketstate;
            m_socketstate = next;
            VC_SocketStatusChenge(cur, next);
        }

        #region private function

        public virtual void VC_SocketStatusChenge(SOCKSETSTATE old, SOCKSETSTATE next)
        {
        }

        /// <summary>
        /// バイナリ受信！！イベント
        /// バイナリサイズがpayloadsizeに入ってきます
        /// Onideで返却しただけではパケットは消えませんので、消費したいらならtrueを返却してください。
        /// falseを返却すると、再度ここが呼ばれます。
        /// </summary>
        /// <param name="binary">バイナリ</param>
        /// <param name="size">サイズ</param>
        /// <returns>消費したならtrue. 消費しない=再度呼ばれたいならfalse</returns>
        public virtual bool VC_RecvBinary(byte[] binary, int size)
        {
            // The default consumes and discards every message.
            return true;
        }

        public virtual void VC_ConnectResult(ConnectedResult result)
        {
            Logger.Instance.Notice("VC_ConnectSuccess");
        }
        public virtual void VC_DisConnect(int errorcode)
        {
            Logger.Instance.Notice("VC_DisConnect");
        }

        public virtual void VC_Exception(Exception e)
        {
            Logger.Instance.Notice("VC_Exception");
        }

        #endregion

        /// <summary>
        /// シンク関数
        /// </summary>
        public virtual bool Think()
        {
            // Returns false on the call that times out a connect or closes the socket, and true
            // otherwise.
            switch (SocketStatus)
            {
                case SOCKSETSTATE.SOCKET_NULL: break;
                case SOCKSETSTATE.SOCKET_CREATE: break;
                case SOCKSETSTATE.SOCKET_PRECONNECTING:
                    {
                        SetSocketStatus(SOCKSETSTATE.SOCKET_CONNECTING);
                        // The endpoint passes itself as state but no callback, so completion is
                        // detected by polling IsCompleted in SOCKET_CONNECTING.
                        m_Aysncs = m_socket.BeginConnect(m_RemoteConnectingIP,
                                                               m_RemoteConnectingPort,
                                                               null, this);
                    }
                    break;
                case SOCKSETSTATE.SOCKET_CONNECTING:
                    {
                        //タイムアウト処理
                        if (m_Aysncs.IsCompleted)
                        {
                            if (m_socket.Connected)
                            {
                                SetSocketStatus(SOCKSETSTATE.SOCKET_CONNECT);
                                VC_ConnectResult(ConnectedResult.Success);
                            }
                            else
                            {
                                //接続に失敗しているタイムアウト処理を判定して接続を中断するか継続させる
                                TimeSpan ts = DateTime.Now - m_ConnectStartTime;
                                // A failed attempt within the timeout goes back to
                                // SOCKET_PRECONNECTING, so the next Think calls BeginConnect
                                // again; with a 3000 ms timeout, attempts repeat until 3000 ms
                                // after StartConnect.
                                if (ts.TotalMilliseconds > m_ConnectTimeOutTime)
                                {
                                    Logger.Instance.Notice("ConnectTimeOut");
                                    SetSocketStatus(SOCKSETSTATE.SOCKET_NULL);
                                    VC_ConnectResult(ConnectedResult.TimeOut);
                                    return false;
                                }
                                else
                                {
                                    SetSocketStatus(SOCKSETSTATE.SOCKET_PRECONNECTING);
                                }
                            }
                        }
                    }
                    break;
                case SOCKSETSTATE.SOCKET_CONNECT:
                    {
                        // A socket the library reports as no longer connected is closed through
                        // the normal path on the next Think.
                        if (m_socket.Connected == false)
                        {
                            //切れた
                            SetSocketStatus(SOCKSETSTATE.SOCKET_CLOSING);
                            break;
                        }
                        RecvStream();
                    }
                    break;
                // Closes the stream and client, replaces them with a new TcpClient and resets the
                // reader so the endpoint can connect again; VC_DisConnect gets 0 here and 1 from
                // SOCKET_ERRORCLOSING.
                case SOCKSETSTATE.SOCKET_CLOSING:
                    {
                        if (m_socket.Connected)
                        {
                            m_socket.GetStream().Close();
                            m_socket.Close();
                            m_socket = null;
                        }
                        else
                        {
                            m_socket.Close();
                        }
                        m_socket = new TcpClient();
                        m_socket.NoDelay = true;
                        m_readstate = READSTATE.IDLE;
                        SetSocketStatus(SOCKSETSTATE.SOCKET_NULL);
                        VC_DisConnect(0);
                        return false;
                    }
                case SOCKSETSTATE.SOCKET_ERRORCLOSING:
                    {
                        if (m_socket.Connected)
                        {
                            m_socket.GetStream().Close();
                            m_socket.Close();
                            m_socket = null;
                        }
                        else
                        {
                            m_socket.Close();
                        }
                        m_socket = new TcpClient();
                        m_socket.NoDelay = true;
                        m_readstate = READSTATE.IDLE;
                        SetSocketStatus(SOCKSETSTATE.SOCKET_NULL);
                        VC_DisConnect(1);
                        return false;
                    }
            }
            return true;
        }


        /// <summary>
        /// Only allowed from SOCKET_NULL; it just records the target and timeout, and the connect
        /// starts on the next Think.
        /// </summary>
        public virtual NetworkError StartConnect(string ipaddr, ushort port, int connecttimeout)
        {
            if (SocketStatus != SOCKSETSTATE.SOCKET_NULL)
                return NetworkError.InvalidStatus;

            m_RemoteConnectingIP = ipaddr;
            m_RemoteConnectingPort = port;

            m_ConnectStartTime = DateTime.Now;
            m_ConnectTimeOutTime = connecttimeout;

            SetSocketStatus(SOCKSETSTATE.SOCKET_PRECONNECTING);
            return NetworkError.Success;
        }

        /// <summary>
        /// Skips the SOCKET_NULL check and moves to SOCKET_PRECONNECTING from whatever state the
        /// endpoint is in.
        /// </summary>
        public virtual NetworkError RestartConnect(string ipaddr, ushort port, int connecttimeout)
        {
            m_RemoteConnectingIP = ipaddr;
            m_RemoteConnectingPort = port;

            m_ConnectStartTime = DateTime.Now;
            m_ConnectTimeOutTime = connecttimeout;

            SetSocketStatus(SOCKSETSTATE.SOCKET_PRECONNECTING);
            return NetworkError.Success;
        }

        /// <summary>
        /// Returns InvalidStatus only in SOCKET_NULL; otherwise the socket is marked closing and
        /// closed by the next Think.
        /// </summary>
        public NetworkError CloseConnect()
        {
            if (SocketStatus == SOCKSETSTATE.SOCKET_NULL)
                return NetworkError.InvalidStatus;
            Close();
            return NetworkError.Success;
        }
        protected void Close()
        {
            SetSocketStatus(SOCKSETSTATE.SOCKET_CLOSING);
        }

        /// <summary>
        /// Writes the two-byte length prefix from BitConverter, in machine byte order, then the
        /// payload, as two blocking writes. Any failure moves to SOCKET_ERRORCLOSING and returns an
        /// error instead of throwing.
        /// </summary>
        protected NetworkError SendBinary(byte[] payload, ushort payloadsize)
        {
            NetworkStream tempstream;

            try
            {
                tempstream = m_socket.GetStream();
                if (tempstream.CanWrite == false)
                {
                    SetSocketStatus(SOCKSETSTATE.SOCKET_ERRORCLOSING);
                    return NetworkError.InvalidStatus;
                }
            }
            catch (System.Exception)
            {
                SetSocketStatus(SOCKSETSTATE.SOCKET_ERRORCLOSING);
                return NetworkError.APIExcepted;
            }

            byte[] tempbuff = new byte[2 + payloadsize];
            try
            {
                tempbuff = BitConverter.GetBytes(payloadsize);

                tempstream.Write(tempbuff, 0, 2);
                tempstream.Write(payload, 0, payloadsize);
            }
            catch (System.Exception)
            {
                SetSocketStatus(SOCKSETSTATE.SOCKET_ERRORCLOSING);
                return NetworkError.APIExcepted;
            }
            return NetworkError.Success;
        }

        /// <summary>
        /// Builds one buffer of prefix plus payload and starts a single asynchronous write; a
        /// 5-byte payload gives a 7-byte buffer whose first two bytes hold 5. The call returns
        /// before the data is sent, and a later write failure is seen only by myWriteCallBack.
        /// </summary>
        protected NetworkError SendBinaryAsync(byte[] payload, ushort payloadsize)
        {
            NetworkStream tempstream;

            try
            {
                tempstream = m_socket.GetStream();
                if (tempstream.CanWrite == false)
                {
                    SetSocketStatus(SOCKSETSTATE.SOCKET_ERRORCLOSING);
                    return NetworkError.InvalidStatus;
                }
            }
            catch (System.Exception)
            {
                SetSocketStatus(SOCKSETSTATE.SOCKET_ERRORCLOSING);
                return NetworkError.APIExcepted;
            }

            byte[] tempbuff = new byte[2 + payloadsize];
            try
            {
                Buffer.BlockCopy(BitConverter.GetBytes(payloadsize), 0, tempbuff, 0, 2);
                Buffer.BlockCopy(payload, 0, tempbuff, 2, payloadsize);
                tempstream.BeginWrite(tempbuff, 0, 2 + payloadsize, new AsyncCallback(myWriteCallBack), tempstream);
            }
            catch (System.Exception)
            {
                SetSocketStatus(SOCKSETSTATE.SOCKET_ERRORCLOSING);
                return NetworkError.APIExcepted;
            }
            return NetworkError.Success;
        }
        /// <summary>
        /// May run on another thread when the write completes; on failure it only marks
        /// SOCKET_ERRORCLOSING, and the next Think does the close.
        /// </summary>
        void myWriteCallBack(IAsyncResult ar)
        {
            try
            {
                NetworkStream tempstream = (NetworkStream)ar.AsyncState;
                tempstream.EndWrite(ar);
            }
            catch (Exception)
            {
                SetSocketStatus(SOCKSETSTATE.SOCKET_ERRORCLOSING);
            }
        }

        /// <summary>
        /// 受信
        /// </summary>
        public void RecvStream()
        {
            NetworkStream refstream;
            try
            {
                refstream = m_socket.GetStream();
            }
            catch (Exception e)
            {
                SocketExceptionError(e);
                return;
            }
            // The counter caps one call at about 65537 passes so a steady stream cannot keep Think
            // busy forever; the check after the loop logs when the cap was reached.
            int i = 0;

            while (true)
            {
                if (i++ > 65536)
                    break;
                // Keep looping while bytes are waiting, or while a complete body is still
                // undelivered so it can be offered again without new data.
                if(refstream.DataAvailable == false
                   && !(m_readstate == READSTATE.READING && readpacketbufferpos == readpacketsize))
                  break;
                // Each step returns false when it needs more data, has closed the socket or had
                // its message declined by the handler, which ends this call.
                if(ReadPacketSize(ref refstream) == false)
                    break;
            }
            if(i > 65536)
            {
                Logger.Instance.Notice("RecvStream Long Loop readpacketbufferpos = "+readpacketbufferpos+", m_readstate = " +m_readstate);

            }
  

        }

        /// <summary>
        /// Dispatches one read step by the current read state; true means the step completed and
        /// the loop may try the next one.
        /// </summary>
        public bool ReadPacketSize(ref NetworkStream refstream)
        {
            bool res = false;
            switch (m_readstate)
            {
                case READSTATE.IDLE:
                    res = ReadPacketIdle(refstream);
                    break;
                case READSTATE.SIZE:
                    res = ReadPacketSize(refstream);
                    break;
                case READSTATE.DATA:
                    res = ReadPacketData(refstream);
                    break;
                case READSTATE.READING:
                    res = ReadPacketReading(refstream);
                    break;
                default:
                    res = false;
                    break;
            }
            return res;
        }
        /// <summary>
        /// 読み込み = 最初
        /// </summary>
        /// <param name="refstream"></param>
        /// <returns></returns>
        private bool ReadPacketIdle(NetworkStream refstream)
        {
            int size = 0;
            try
            {
                // Reads up to two bytes of the length prefix. Zero bytes means the peer closed;
                // one byte is kept in slot 0 and SIZE reads the second; two bytes give the body
                // length, so bytes 0x10 0x00 give 16 on a little-endian machine.
                size = refstream.Read(readpacketsizebuffer, 0, 2);
            }
            catch (Exception e)
            {
                SocketExceptionError(e);
                return false;
            }
            if (size == 0)
            {
                SetSocketStatus(SOCKSETSTATE.SOCKET_CLOSING);
                return false;
            }
            else if (size == 1)
            {
                m_readstate = READSTATE.SIZE;
                return false;
            }
            else
            {
                readpacketsize = (int)BitConverter.ToUInt16(readpacketsizebuffer, 0);
                m_readstate = READSTATE.DATA;
                return true;
            }
        }
        /// <summary>
        /// 読み込み = サイズ
        /// </summary>
        /// <param name="refstream"></param>
        /// <returns></returns>
        private bool ReadPacketSize(NetworkStream refstream)
        {
            int size = 0;
            try
            {
                // Completes a split prefix by reading only the missing second byte into slot 1.
                size = refstream.Read(readpacketsizebuffer, 1, 1);
            }
            catch (Exception e)
            {
                SocketExceptionError(e);
                return false;
            }
            if (size == 0)
            {
                SetSocketStatus(SOCKSETSTATE.SOCKET_CLOSING);
                return false;
            }
            else if (size != 1)
            {
                return false;
            }
            else
            {
                readpacketsize = (int)BitConverter.ToUInt16(readpacketsizebuffer, 0);
                m_readstate = READSTATE.DATA;
                return true;
            }
        }

        /// <summary>
        /// まだすべてデータが到達しておらず、今受信できたデータ量が足りないとき
        /// </summary>
        /// <param name="refstream"></param>
        /// <returns></returns>
        private bool ReadPacketReading(NetworkStream refstream)
        {
            // A body that is complete but was declined by VC_RecvBinary is offered again without
            // reading from the stream.
            if (readpacketbufferpos == readpacketsize)
            {
                //未消費のデータをもう一度渡す
                return DeliverPacket();
            }
            int size = 0;
            try
            {
                // Reads only the bytes still missing; for a 100-byte body with 60 already held, at
                // most 40 are requested at offset 60.
                size = refstream.Read(readpacketbuffer, readpacketbufferpos, readpacketsize - readpacketbufferpos);
            }
            catch (Exception e)
            {
                SocketExceptionError(e);
                return false;
            }
            if (size == 0)
            {
                SetSocketStatus(SOCKSETSTATE.SOCKET_CLOSING);
                return false;
            }
            else if ((size + readpacketbufferpos) == readpacketsize)
            {
                //デーたそろったよ!
                return DeliverPacket();
            }
            else
            {
                //データたんなかったよ!
                readpacketbufferpos += size;
                m_readstate = READSTATE.READING;
                return false;
            }
        }
        private bool ReadPacketData(NetworkStream refstream)
        {
            int size = 0;
            try
            {
                // A zero length prefix asks for zero bytes, Read returns 0, and the branch below
                // treats that as the peer closing.
                size = refstream.Read(readpacketbuffer, 0, readpacketsize);
            }
            catch (Exception e)
            {
                SocketExceptionError(e);
                return false;
            }

            if (size == 0)
            {
                //切れた
                SetSocketStatus(SOCKSETSTATE.SOCKET_CLOSING);
                return false;
            }
            else if (size == readpacketsize)
            {
                //データたくさんきた
                return DeliverPacket();
            }
            else
            {
                //データたんないよ！
                readpacketbufferpos = size;
                // A partial body switches to READING, which continues from readpacketbufferpos on
                // later passes.
                m_readstate = READSTATE.READING;
                return false;
            }
        }

        /// <summary>
        /// そろったデータを渡す。消費されなかったら次回もう一度渡す
        /// </summary>
        private bool DeliverPacket()
        {
            // The read state is reset before the handler runs, so a consumed message leaves the
            // reader ready for the next prefix. If the handler returns false, the state is set
            // back to a complete, undelivered body, and RecvStream offers the same bytes again
            // instead of reading. The handler gets the shared buffer, which stays valid only until
            // the next read.
            m_readstate = READSTATE.IDLE;
            readpacketbufferpos = 0;
            if (VC_RecvBinary(readpacketbuffer, readpacketsize))
                return true;
            m_readstate = READSTATE.READING;
            readpacketbufferpos = readpacketsize;
            return false;
        }

        /// <summary>
        /// Any read or stream error logs the exception, marks the socket for an error close and
        /// then notifies the subclass.
        /// </summary>
        private void SocketExceptionError(Exception e)
        {
            Logger.Instance.Error("SocketExceptionError | " + e.ToString());
            SetSocketStatus(SOCKSETSTATE.SOCKET_ERRORCLOSING);
            VC_Exception(e);
        }
    }
}
