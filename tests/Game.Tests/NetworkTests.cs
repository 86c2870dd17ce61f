/*
 * Runs the game's Lua networking over real loopback TCP sockets. Boot starts the managers, adds a
 * NetPump object whose Update drives the message, socket and protobuf managers once a frame, and
 * sets up Lua so each message handed to Network.ProcessMsg is appended to the global string `got`.
 * Until then runs frames until a condition holds or five seconds pass. The first test goes through
 * LoopbackServer and its key switch; the socket tests accept the client's connection themselves
 * and write hand-built frames, checking how frames are joined, split and filtered by pbsMsg.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GameServer;
using LuaInterface;
using UnityEngine;
using Xunit;

public class NetworkTests
{
    // The network part of GameMain.Update, in its order, once a frame.
    class NetPump : MonoBehaviour
    {
        void Update()
        {
            MsgMgr.GetInstance().Update();
            SocketMgr.GetInstance().Update();
            PbManager.GetInstance().Update();
        }
    }

    // Lua with the game's pbsMsg, `net` = the LuaNet singleton, the server saved as "Gate" at 127.0.0.1:port,
    // and a Network.ProcessMsg that appends "id=hexbytes;" to `got`. Picks id1 < id2 from pbsMsg and idOut not in it.
    static LuaState Boot(int port)
    {
        TestEnv.Start();
        new GameObject("Net").AddComponent<NetPump>();
        ResourceManager.GetInstance().Init();
        LuaManager.GetInstance().Init();
        PbManager.GetInstance().Init();
        LuaState L = LuaManager.GetInstance().GetLuaState();
        // pbsMsg keys may be strings or numbers, so each key goes through tonumber and idOut is
        // checked both ways, counting up from 2001 until it is in neither form. The gsub turns
        // each byte into two hex digits, so the bytes 1, 2, 3 append "010203". `Network or {}`
        // keeps any existing Network table and replaces only ProcessMsg.
        L.DoString(@"
            net = LuaNet.GetInstance()
            got = ''
            Network = Network or {}
            function Network.ProcessMsg(id, buf)
                got = got .. id .. '=' .. buf:gsub('.', function(c) return string.format('%02x', c:byte()) end) .. ';'
            end
            local ids = {}
            for k in pairs(pbsMsg) do if tonumber(k) > 1 then ids[#ids + 1] = tonumber(k) end end
            table.sort(ids)
            id1, id2, idOut = ids[1], ids[2], 2001
            while pbsMsg[idOut] or pbsMsg[tostring(idOut)] do idOut = idOut + 1 end
            net:SaveServerInfo('Gate', 'gate', '127.0.0.1', " + port + ")");
        return L;
    }

    static int Id(LuaState L, string name)
    {
        // Lua numbers reach C# as double, so a direct (int) unboxing cast would throw;
        // Convert.ToInt32 turns the double into an int.
        return Convert.ToInt32(L[name]);
    }

    static void Until(Func<bool> done)
    {
        Stopwatch sw = Stopwatch.StartNew();
        // The loop gives up silently after 5000 ms and leaves it to the next Assert to report the
        // failure; the sleep lets data from the other end arrive between frames.
        while (!done() && sw.ElapsedMilliseconds < 5000)
        {
            TestEnv.Frames(1);
            Thread.Sleep(10);
        }
    }

    [Fact]
    public void LuaConnectsSwitchesKeyAndGetsTheEchoes()
    {
        LoopbackServer server = new LoopbackServer();
        server.Key = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };
        // Start(0) lets the system pick a free port and returns it, so Boot saves "Gate" with that
        // port.
        LuaState L = Boot(server.Start(0));
        int id1 = Id(L, "id1"), id2 = Id(L, "id2");

        // ConnectServer reports the connection result at once, but the success callback only runs
        // during later frames, which is why Until waits on okCalled.
        L.DoString("okCalled = false; connected = net:ConnectServer('Gate', function() okCalled = true end)");
        Assert.True((bool)L["connected"]);
        Until(() => (bool)L["okCalled"]);
        Assert.True((bool)L["okCalled"]);

        // Both ways now use the server's key: the server reads these and the client reads the echoes.
        L.DoString("net:Request4Lua('Gate', '\\1\\2\\3', id1); net:Request4Lua('Gate', '\\255', id2)");
        string expected = id1 + "=010203;" + id2 + "=ff;";
        Until(() => (string)L["got"] == expected);
        Assert.Equal(expected, (string)L["got"]);
        // The managers are singletons, so connections are closed before the server stops to keep
        // them from carrying over into the next test.
        LuaNet.GetInstance().NotifyDisconnectAll();
        server.Stop();
    }

    [Fact]
    public void ConnectToAPortWithNoServerReachesOnConnectFail()
    {
        // A listener bound to port 0 gets a free port from the system and is stopped at once,
        // leaving a port that most likely has nothing listening on it.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        LuaState L = Boot(port);
        string failed = null;
        // The callback receives the key the server was saved under, so `failed` should become
        // "Gate".
        SocketMgr.GetInstance().OnConnectFail = key => failed = key;

        L.DoString("connected = net:ConnectServer('Gate', function() end)");

        // No frames run between the call and these asserts, so both the false result and the
        // OnConnectFail call have to happen inside ConnectServer itself.
        Assert.False((bool)L["connected"]);
        Assert.Equal("Gate", failed);
    }

    // The test is the server: the client connects without the handshake, on the zero key.
    static NetworkStream Accept(LuaState L, TcpListener listener)
    {
        // The client's cipher key is set before connecting so that it matches the eight-byte key
        // that Frame encodes with.
        RC4Crypto.UpdatePass(new byte[8]);
        L.DoString("net:Connect('Gate')");
        return listener.AcceptTcpClient().GetStream();
    }

    static byte[] Frame(int msgID, params byte[] body)
    {
        return LoopbackServer.Frame(new byte[8], msgID, body);
    }

    [Fact]
    public void AFrameSplitAcrossTwoReadsIsJoined()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        LuaState L = Boot(((IPEndPoint)listener.LocalEndpoint).Port);
        NetworkStream s = Accept(L, listener);
        int id1 = Id(L, "id1");
        byte[] f = Frame(id1, 7, 8, 9);

        // Only the first four bytes are sent, which is part of a frame, so after a frame has run
        // nothing may have reached Lua yet.
        s.Write(f, 0, 4);
        // The sleep gives the partial bytes time to arrive before the frame runs, so the client
        // really reads a partial frame before the rest is sent.
        Thread.Sleep(200);
        TestEnv.Frames(1);
        Assert.Equal("", (string)L["got"]);
        s.Write(f, 4, f.Length - 4);

        Until(() => (string)L["got"] != "");
        Assert.Equal(id1 + "=070809;", (string)L["got"]);
        LuaNet.GetInstance().NotifyDisconnectAll();
        listener.Stop();
    }

    [Fact]
    public void TwoFramesInOneReadAreBothDelivered()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        LuaState L = Boot(((IPEndPoint)listener.LocalEndpoint).Port);
        NetworkStream s = Accept(L, listener);
        int id1 = Id(L, "id1"), id2 = Id(L, "id2");

        // Both frames are written in one call, so they will most likely reach the client in one
        // read, and each must still be delivered in order.
        s.Write(Frame(id1, 1).Concat(Frame(id2, 2, 3)).ToArray());

        string expected = id1 + "=01;" + id2 + "=0203;";
        Until(() => (string)L["got"] == expected);
        Assert.Equal(expected, (string)L["got"]);
        LuaNet.GetInstance().NotifyDisconnectAll();
        listener.Stop();
    }

    [Fact]
    public void AnIdNotInPbsMsgIsNotSentToLua()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        LuaState L = Boot(((IPEndPoint)listener.LocalEndpoint).Port);
        NetworkStream s = Accept(L, listener);
        int id1 = Id(L, "id1");

        // The frame with the unknown id is sent first, so the id1 entry appearing in `got` shows
        // that the earlier frame was read and then dropped.
        s.Write(Frame(Id(L, "idOut"), 5));
        s.Write(Frame(id1, 6));

        Until(() => (string)L["got"] != "");
        // Two more frames give a late message a chance to show up before `got` is checked to hold
        // the id1 entry alone.
        TestEnv.Frames(2);
        Assert.Equal(id1 + "=06;", (string)L["got"]);
        LuaNet.GetInstance().NotifyDisconnectAll();
        listener.Stop();
    }
}
