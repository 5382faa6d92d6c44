/*
 * Drives the networking layer over real loopback sockets. A Listener and a TcpEndPoint connect,
 * swap one message each way, and reconnect after a close, and a raw TcpClient checks the
 * per-address limit. No thread is started here: each wait loop calls Think on the endpoints until
 * an event has set a captured variable, or until five seconds pass. Two more tests check that the
 * shared Logger honours its filter and that the Range extension keeps inclusive key bounds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using TELRELIN.Debug.Loggers;
using TELRELIN.Network;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using Xunit;

/// <summary>
/// xUnit runs the tests of one collection one after another. Each test here re-initializes the
/// process-wide Logger.Instance, so they must not overlap.
/// </summary>
[Collection("Process-wide")]
public class NetworkTests
{
    /// <summary>
    /// Records each log call with a one-letter level prefix (N, W or E), so a test can check both
    /// the level and the text. Adds are locked so that calls from several threads do not interleave
    /// inside the list.
    /// </summary>
    public class ListTarget : ILogTarget
    {
        public List<string> Lines = new List<string>();
        public void Notice(string message) { lock (Lines) Lines.Add("N " + message); }
        public void Warning(string message) { lock (Lines) Lines.Add("W " + message); }
        public void Error(string message) { lock (Lines) Lines.Add("E " + message); }
    }

    static ushort FreePort()
    {
        // Port 0 lets the system pick a free port. The listener is stopped at once so that the
        // code under test can bind the returned number.
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        ushort port = (ushort)((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    /// <summary>
    /// Polls done about every 5 ms and calls think before each sleep so the endpoints make
    /// progress. The final assert fails the test if done is still false after 5000 ms.
    /// </summary>
    static void Until(Func<bool> done, Action think)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!done() && watch.ElapsedMilliseconds < 5000)
        {
            think();
            System.Threading.Thread.Sleep(5);
        }
        Assert.True(done());
    }

    [Fact]
    public void ListenerAndEndPointHandshakeAndExchangeMessagesBothWays()
    {
        Logger.Instance.Initialize(new ListTarget());
        ushort port = FreePort();
        Listener listener = new Listener();
        Assert.Equal(NetworkError.Success, listener.StartListen("127.0.0.1", port));

        TcpEndPoint server = null;
        C2M_Talk atServer = null;
        M2C_ChangeGold atClient = null;
        // The handler is attached before the client starts connecting, so the accepted endpoint
        // and its receive handler are in place before any bytes arrive.
        listener.Accepted += (s, e) =>
        {
            server = e.Endpoint;
            server.BinaryReceived += (s2, r) => { atServer = new C2M_Talk(); atServer.Unpack(r.binary); };
        };

        TcpEndPoint client = new TcpEndPoint();
        ConnectedResult? result = null;
        client.Connected += (s, e) => result = e.result;
        client.BinaryReceived += (s, r) => { atClient = new M2C_ChangeGold(); atClient.Unpack(r.binary); };
        client.StartConnect("127.0.0.1", port, 3000);
        Action think = () => { client.Think(); listener.Think(); };
        Until(() => result != null, think);
        Assert.Equal(ConnectedResult.Success, result);

        C2M_Talk talk = new C2M_Talk();
        talk.login_id = "7";
        talk.pTalk = "hi";
        client.SendProtocol(talk);
        Until(() => atServer != null, think);
        Assert.Equal("7", atServer.login_id);

        M2C_ChangeGold gold = new M2C_ChangeGold();
        // A negative value checks that the sign survives packing and unpacking.
        gold.nGold = -5;
        server.SendProtocol(gold);
        Until(() => atClient != null, think);
        Assert.Equal(-5, atClient.nGold);
        listener.Close();
    }

    [Fact]
    public void AnEndPointConnectsAgainAfterItsConnectionCloses()
    {
        Logger.Instance.Initialize(new ListTarget());
        ushort port = FreePort();
        Listener listener = new Listener();
        listener.StartListen("127.0.0.1", port);
        TcpEndPoint client = new TcpEndPoint();
        int connects = 0, disconnects = 0;
        client.Connected += (s, e) => connects++;
        client.Disconnected += (s, e) => disconnects++;
        Action think = () => { client.Think(); listener.Think(); };
        client.StartConnect("127.0.0.1", port, 3000);
        Until(() => connects == 1, think);
        client.CloseConnect();
        // The test waits for the disconnect event before reconnecting, so the second StartConnect
        // begins from a closed connection; connects must then reach exactly 2.
        Until(() => disconnects == 1, think);

        client.StartConnect("127.0.0.1", port, 3000);
        Until(() => connects == 2, think);
        Assert.Equal(TcpEndPointBase.SOCKSETSTATE.SOCKET_CONNECT, client.SocketStatus);
        listener.Close();
    }

    [Fact]
    public void AConnectionOverThePerAddressLimitIsClosed()
    {
        Logger.Instance.Initialize(new ListTarget());
        ushort port = FreePort();
        Listener listener = new Listener();
        listener.MaxClientCountPerIP = 1;
        listener.StartListen("127.0.0.1", port);
        TcpClient first = new TcpClient("127.0.0.1", port);
        // The first connection must be registered before the second arrives, or the limit of one
        // per address would not yet apply to it.
        Until(() => listener.GetEndPointList().Length == 1, () => listener.Think());
        TcpClient second = new TcpClient("127.0.0.1", port);
        second.ReceiveTimeout = 2000;
        // Read returns 0 once the listener has closed the second connection. The 2000 ms receive
        // timeout makes Read throw instead of hanging if the connection stays open.
        Assert.Equal(0, second.GetStream().Read(new byte[1], 0, 1));
        first.Close();
        listener.Close();
    }

    [Fact]
    public void ConnectingWhereNothingListensReportsTimeOut()
    {
        Logger.Instance.Initialize(new ListTarget());
        TcpEndPoint client = new TcpEndPoint();
        ConnectedResult? result = null;
        client.Connected += (s, e) => result = e.result;
        // Nothing listens on the port FreePort returns. With a 300 ms limit, the expected outcome
        // is TimeOut.
        client.StartConnect("127.0.0.1", FreePort(), 300);
        Until(() => result != null, () => client.Think());
        Assert.Equal(ConnectedResult.TimeOut, result);
    }

    [Fact]
    public void LoggerHandsMessagesOnByPriorityAndDropsFilteredOnes()
    {
        ListTarget target = new ListTarget();
        Logger.Instance.Initialize(target);
        Logger.Instance.Warning("port {0} of {1}", 80, "x");
        // With the filter at Notice, the Notice call below is dropped while the Error still gets
        // through, so exactly two lines are expected.
        Logger.Instance.SetFilter(Logger.Priority.Notice);
        Logger.Instance.Notice("hidden");
        Logger.Instance.Error("bad");
        Assert.Equal(2, target.Lines.Count);
        Assert.StartsWith("W ", target.Lines[0]);
        Assert.EndsWith(" port 80 of x", target.Lines[0]);
        Assert.StartsWith("E ", target.Lines[1]);
        Logger.Instance.Initialize(target);
    }

    [Fact]
    public void RangeReturnsTheEntriesWithinTheInclusiveBounds()
    {
        SortedList<uint, string> list = new SortedList<uint, string> { { 1, "a" }, { 3, "b" }, { 5, "c" }, { 9, "d" } };
        // Both bounds are inclusive. 3..5 gives keys 3 and 5; 4..100 starts inside the gap after 3
        // and runs past the last key, giving 5 and 9; 6..8 falls between keys and gives nothing.
        Assert.Equal(new[] { "b", "c" }, list.Range(3u, 5u).ConvertAll(kv => kv.Value));
        Assert.Equal(new[] { "c", "d" }, list.Range(4u, 100u).ConvertAll(kv => kv.Value));
        Assert.Empty(list.Range(6u, 8u));
    }
}
