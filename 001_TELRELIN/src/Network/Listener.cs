/*
 * Accepts TCP clients asynchronously and gives each one a 64-bit ID built from its IPv4 address
 * and a per-address serial. Live endpoints are kept in EndPointList, keyed by that ID. StartListen
 * opens the socket and arms the first accept; each accept callback re-arms the next one unless
 * Close has run, applies the per-address and total caps, registers the endpoint and raises
 * Accepted. Think polls every endpoint and drops those that report failure, and each endpoint's
 * Disconnected handler removes it too. The accept callback, Think, that handler and Close all run
 * under the static syncClients lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using TELRELIN.Debug.Loggers;

namespace TELRELIN.Network
{
    #region EventArgs

    /// <summary>
    /// Carries the endpoint that was just registered to Accepted subscribers.
    /// </summary>
    public class AcceptedEventArgs : EventArgs
    {
        public TcpEndPoint Endpoint; 
        public AcceptedEventArgs(TcpEndPoint endpoint)
        {
            Endpoint = endpoint;
        }
    }

    #endregion


    /// <summary>
    /// 监听器
    /// </summary>
    public partial class Listener
    {
        /// <summary>
        /// 2^32 - 1: the largest per-address serial, and the width of each address's block of IDs.
        /// </summary>
        public const ulong MaxIPSerial = 4294967295;
        /// <summary>
        /// Static, so one lock is shared by every Listener instance in the process, not just this
        /// one.
        /// </summary>
        private static readonly object syncClients = new object();

        /// <summary>
        /// Set by Close; the accept callback checks it before arming another accept.
        /// </summary>
        private bool m_bClosed;
        
        private TcpListener tcpListener;
        
        public int MaxClientCountPerIP = 65535;
        
        /// <summary>
        /// Keyed by endpoint ID = address * 2^32 + serial, so all endpoints of one address sit in
        /// one contiguous key block that GetIPCNT can count with a range query.
        /// </summary>
        public SortedList<ulong, TcpEndPoint> EndPointList = new SortedList<ulong, TcpEndPoint>();
        /// <summary>
        /// Per address, the last serial handed out, cycling through 1..MaxIPSerial.
        /// </summary>
        public SortedList<ulong, ulong> IPSerial = new SortedList<ulong, ulong>();
        
        /// <summary>
        /// 构造
        /// </summary>
        public Listener()
        {
            MaxClientCount = 65535;
        }

        #region 事件

        /// <summary>
        /// Raised from inside the accept callback while syncClients is still held, so handlers run
        /// under that lock.
        /// </summary>
        public event EventHandler<AcceptedEventArgs> Accepted;

        /// <summary>
        /// 新的TCP链接
        /// </summary>
        /// <param name="e">参数</param>
        private void OnAccepted(AcceptedEventArgs e)
        {
            if (Accepted != null)
            {
                Accepted(this, e);
            }
        }

        #endregion

        #region 属性

        public EndPointType LocalType { get; set; }
        public int LocalIndex { get; set; }

        public int MaxClientCount { get; set; }

        #endregion

        /// <summary>
        /// Returns a copy, so callers can enumerate it while endpoints are added or removed.
        /// </summary>
        public TcpEndPoint[] GetEndPointList()
        {
            lock (syncClients)
            {
                return EndPointList.Values.ToArray();
            }
        }

        private void DoAcceptTcpClientCallback(IAsyncResult result)
        {
            lock (syncClients)
            {
                TcpClient tcpClient = null;

                // AsyncState is the object passed to BeginAcceptTcpClient, which is this instance
                // in every call here; the remaining code reads fields from this directly.
                var listener = result.AsyncState as Listener;

                try
                {
                    tcpClient = listener.tcpListener.EndAcceptTcpClient(result);
                }
                catch (Exception e)
                {
                    // Close() stopped the listener: there is nothing left to accept on.
                    if (m_bClosed)
                    {
                        return;
                    }
                    Logger.Instance.Error(e.ToString());
                    // Any other accept failure is logged and a new accept is armed so the listener
                    // keeps serving.
                    tcpListener.BeginAcceptTcpClient(DoAcceptTcpClientCallback, this);
                    return;
                }
                
                // The next accept is armed before this client is checked, so rejecting it below
                // does not stop listening.
                if (!m_bClosed)
                {
                    tcpListener.BeginAcceptTcpClient(DoAcceptTcpClientCallback, this);
                }
                
                byte[] buffer = (((IPEndPoint)(tcpClient.Client.RemoteEndPoint))).Address.GetAddressBytes();
                ulong lIP = (ulong)(buffer[3] * 256 * 256 * 256 + buffer[2] * 256 * 256 + buffer[1] * 256 + buffer[0]);
                // Counts this address's endpoints already in EndPointList; reaching
                // MaxClientCountPerIP rejects the new client before any serial is drawn.
                int nIPCNT = GetIPCNT(lIP);
                System.Console.WriteLine("IP : " + (((IPEndPoint)(tcpClient.Client.RemoteEndPoint))).Address.ToString() + ", CNT : " + nIPCNT.ToString());
                if (nIPCNT >= MaxClientCountPerIP)
                {
                    Logger.Instance.Notice("Auth EndPoint Reject IPCNT, " + ((IPEndPoint)(tcpClient.Client.RemoteEndPoint)).Address.ToString() + ", " + EndPointList.Count.ToString());
                    tcpClient.Close();
                    return;
                }

                // 0 means no free serial was found. A real ID never equals 0 because serials start
                // at 1.
                ulong lEndPointID = GetIPEndPointID(lIP, 0);
                if(lEndPointID == 0)
                {
                    Logger.Instance.Notice("Auth EndPoint Reject NonID, " + ((IPEndPoint)(tcpClient.Client.RemoteEndPoint)).Address.ToString() + ", " + EndPointList.Count.ToString());
                    tcpClient.Close();
                    return;
                }

                var endpoint = CreateTcpEndPoint(tcpClient, lEndPointID);
                endpoint.LocalType = LocalType;
                endpoint.LocalIndex = LocalIndex;
                // Removal is guarded by ContainsKey, so it does nothing for an endpoint that is
                // rejected below and never added.
                endpoint.Disconnected += (sender, e) =>
                {
                    lock (syncClients)
                    {
                        if (EndPointList.ContainsKey(e.remoteEndPoint.ID))
                        {
                            EndPointList.Remove(e.remoteEndPoint.ID);
                        }
                    }
                };
  
                // The total cap is checked only after an ID was drawn, so a client rejected here
                // still advances its address's serial in IPSerial.
                if (EndPointList.Count >= MaxClientCount)
                {
                    endpoint.Disconnect();
                    tcpClient.Close();
                    Logger.Instance.Notice("Auth EndPoint Reject Max, " + endpoint.GetRemoteIPAddress(endpoint.ID) + ", " + EndPointList.Count.ToString());
                    return;
                }
                
                // SortedList.Add throws on an existing key. GetIPEndPointID only returns IDs
                // absent from EndPointList, and both run under the same lock.
                EndPointList.Add(lEndPointID, endpoint);
    
                Logger.Instance.Notice("Auth EndPoint Start " + endpoint.GetRemoteIPAddress(endpoint.ID) + ", " + EndPointList.Count.ToString());

                OnAccepted(new AcceptedEventArgs(endpoint));
            }
        }

        public int GetIPCNT(ulong lIP)
        {
            // Example: address 5 spans keys 5*2^32 through 5*2^32 + 2^32 - 1, which covers every
            // serial that address can get.
            ulong lIPStart = (lIP * 0x100000000);
            ulong lIPEnd = lIPStart + MaxIPSerial;

            return EndPointList.Range(lIPStart, lIPEnd).Count();
        }

        /// <summary>
        /// Advances the address's serial and returns address * 2^32 + serial, retrying with the
        /// next serial while that ID is in use. lTimes counts the retries; after MaxIPSerial of
        /// them every serial is taken and 0 is returned.
        /// </summary>
        public ulong GetIPEndPointID(ulong lIP, ulong lTimes)
        {
            if (lTimes >= MaxIPSerial)
            {
                return 0;
            }

            if (IPSerial.ContainsKey(lIP))
            {
                // After serial MaxIPSerial the next one is 1 again, never 0.
                if (IPSerial[lIP] >= MaxIPSerial)
                {
                    IPSerial[lIP] = 0x1;
                }
                else
                {
                    IPSerial[lIP]++;
                }
            }
            else
            {
                IPSerial.Add(lIP, 0x1);
            }


            // Example: address 5 whose last serial was 3 gets serial 4 and ID 5*4294967296 + 4 =
            // 21474836484.
            ulong lEndPointID = (lIP * 0x100000000) + IPSerial[lIP];

            if (EndPointList.ContainsKey(lEndPointID))
            {
                return GetIPEndPointID(lIP, lTimes + 0x1);
            }

            return lEndPointID;
        }

        /// <summary>
        /// Reverses the ID layout: integer division by 2^32 drops the serial and leaves the packed
        /// address.
        /// </summary>
        public static ulong GetEndPointIDIP(ulong EndPointID)
        {
            return EndPointID / 0x100000000;
        }

        /// <summary>
        /// Binds without exclusive use and with ReuseAddress set, starts listening and arms the
        /// first accept. Only SocketException becomes SocketError; a malformed ipaddr makes
        /// IPAddress.Parse throw before the try.
        /// </summary>
        public NetworkError StartListen(string ipaddr, ushort port)
        {
            Logger.Instance.Notice("StartListen({0},{1})", ipaddr, port);

            tcpListener = new TcpListener(IPAddress.Parse(ipaddr), port);
            tcpListener.ExclusiveAddressUse = false;
            tcpListener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);

            try
            {
                tcpListener.Start();
                tcpListener.BeginAcceptTcpClient(DoAcceptTcpClientCallback, this);
            }
            catch (SocketException e)
            {
                Logger.Instance.Error(e.ToString());
                return NetworkError.SocketError;
            }

            return NetworkError.Success;
        }
        
        /// <summary>
        /// Same as the two-argument overload, but first sets the LocalType and LocalIndex that the
        /// accept callback stamps on every endpoint.
        /// </summary>
        public NetworkError StartListen(EndPointType localtype, int localindex, string ipaddr, ushort port) 
        {
            LocalType = localtype;
            LocalIndex = localindex;

            Logger.Instance.Notice("StartListen({0},{1})", ipaddr, port);

            tcpListener = new TcpListener(IPAddress.Parse(ipaddr), port);
            tcpListener.ExclusiveAddressUse = false;
            tcpListener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);

            try
            {
                tcpListener.Start();
                tcpListener.BeginAcceptTcpClient(DoAcceptTcpClientCallback, this);
            }
            catch (SocketException e)
            {
                Logger.Instance.Error(e.ToString());
                return NetworkError.SocketError;
            }

            return NetworkError.Success;
        }

        /// <summary>
        /// 侦测
        /// </summary>
        public void Think()
        {
            // Read without the lock, as a quick exit when nothing is connected.
            if (EndPointList.Count <= 0)
            {
                return;
            }

            lock (syncClients)
            {
                List<ulong> RemoveIDList = new List<ulong>();
                // The key copy lets EndPointList change during the scan without breaking the loop.
                // The ContainsKey check below covers IDs already removed that way.
                ulong[] EndPoints = EndPointList.Keys.ToArray();
                foreach (ulong iD in EndPoints)
                {
                    TcpEndPoint Endpoint = EndPointList[iD];
                    // A null entry, or an endpoint whose Think returns false, is only dropped from
                    // the list here; nothing else is done to it.
                    if (Endpoint == null)
                    {
                        RemoveIDList.Add(iD);
                    }
                    else if (!Endpoint.Think())
                    {
                        RemoveIDList.Add(iD);
                    }
                }

                foreach (ulong id in RemoveIDList)
                {
                    if (EndPointList.ContainsKey(id))
                    {
                       EndPointList.Remove(id);
                    }
                }
            }
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public void Close()
        {
            // Under the accept callback's lock, so that no accept is re-armed on the stopped listener.
            lock (syncClients)
            {
                m_bClosed = true;
                tcpListener.Stop();
            }
        }

        /// <summary>
        /// Looks up by endpoint ID under syncClients. Returns null when the ID is absent.
        /// </summary>
        public TcpEndPoint FindEndPoint(ulong id)
        {
            lock (syncClients)
            {
                TcpEndPoint EP;
                if (EndPointList.TryGetValue(id, out EP))
                {
                    return EP;
                }

                return null;
            }
        }
    }
}
