// Stand-in for the game's server: listeners, connections, framing, the one lock and the timer.
using System.Net;
using System.Net.Sockets;
using System.Reflection;

namespace GameServer;

/// <summary>
/// Listens on 127.0.0.1: main ports basePort..basePort+6 (the Service build adds 0..6 to its port)
/// and one port per channel, basePort+10..basePort+12. All state is guarded by one lock; request
/// handlers, disconnects and timed steps (robots, time-outs) all run under it.
/// </summary>
public sealed partial class Server
{
    public const int MainPortCount = 7;
    public const int ChannelCount = 3;
    public const int ChannelPortOffset = 10;

    readonly object gate = new object();
    readonly List<TcpListener> listeners = new List<TcpListener>();
    readonly List<Conn> conns = new List<Conn>();
    readonly List<(DateTime Due, Action Act)> timers = new List<(DateTime, Action)>();
    volatile bool running;
    int nextConnId = 1;

    static readonly Dictionary<short, string> PacketNames = typeof(Pid)
        .GetFields(BindingFlags.Public | BindingFlags.Static)
        .ToDictionary(f => (short)f.GetValue(null), f => f.Name);

    public int BasePort { get; }

    /// <summary>Seconds a robot takes to answer.</summary>
    public double RobotDelay { get; set; } = 1.0;

    /// <summary>Seed of every hand's shuffle (tests); unset, each hand shuffles at random.</summary>
    public int? Seed { get; set; }

    /// <summary>Seconds the result is shown before the table may start again (the client shows it for 6).</summary>
    public double ResultDelay { get; set; } = 6.5;

    /// <summary>One plain line per connection and request; silent unless set.</summary>
    public Action<string> Log { get; set; } = _ => { };

    public Server(int basePort)
    {
        BasePort = basePort;
    }

    public int ChannelPort(int channel) => BasePort + ChannelPortOffset + channel;

    public void Start()
    {
        running = true;
        for (int i = 0; i < MainPortCount; i++)
        {
            Listen(BasePort + i, -1);
        }
        for (int c = 0; c < ChannelCount; c++)
        {
            Listen(ChannelPort(c), c);
        }
        var timerThread = new Thread(TimerLoop) { IsBackground = true, Name = "timers" };
        timerThread.Start();
        Log($"Listening on 127.0.0.1 ports {BasePort}-{BasePort + MainPortCount - 1} (main) and {ChannelPort(0)}-{ChannelPort(ChannelCount - 1)} (channels)");
    }

    /// <summary>
    /// Closes the listeners and every client socket, plainly, as when the process exits.
    /// </summary>
    public void Stop()
    {
        running = false;
        foreach (var l in listeners)
        {
            l.Stop();
        }
        listeners.Clear();
        lock (gate)
        {
            foreach (var c in conns)
            {
                c.Closed = true;
                // Its receiving thread closes the socket once the end is seen: closing it under a
                // pending receive would reset the connection instead.
                try { c.Socket.Shutdown(SocketShutdown.Both); } catch (SocketException) { } catch (ObjectDisposedException) { }
            }
            conns.Clear();
            timers.Clear();
        }
        Log("Stopped");
    }

    /// <summary>A console line: "deck 4,14,1,3" stacks the next hand's first cards; "chips ACCOUNT AMOUNT" sets an account's chips.</summary>
    public void Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "deck")
        {
            StackDeck(words[1].Split(',').Select(byte.Parse).ToArray());
        }
        else if (words.Length == 3 && words[0] == "chips" && long.TryParse(words[2], out long amount))
        {
            lock (gate)
            {
                if (accounts.TryGetValue(words[1], out var a)) a.Chips = amount;
                Log(a != null ? $"'{a.Id}' now has {amount} chips" : $"No account '{words[1]}'");
            }
        }
    }

    /// <summary>A base port whose 7 main and 3 channel ports are all free (tries random bases in 20000-60000).</summary>
    public static int FindFreeBasePort()
    {
        var rnd = new Random();
        while (true)
        {
            int basePort = rnd.Next(20000, 60000 - 20);
            var probes = new List<TcpListener>();
            try
            {
                for (int i = 0; i < MainPortCount; i++)
                {
                    probes.Add(Bind(basePort + i));
                }
                for (int c = 0; c < ChannelCount; c++)
                {
                    probes.Add(Bind(basePort + ChannelPortOffset + c));
                }
                return basePort;
            }
            catch (SocketException)
            {
            }
            finally
            {
                probes.ForEach(p => p.Stop());
            }
        }
    }

    static TcpListener Bind(int port)
    {
        var l = new TcpListener(IPAddress.Loopback, port);
        l.Start();
        return l;
    }

    void Listen(int port, int channel)
    {
        var l = Bind(port);
        listeners.Add(l);
        var t = new Thread(() => AcceptLoop(l, channel)) { IsBackground = true, Name = "accept " + port };
        t.Start();
    }

    void AcceptLoop(TcpListener l, int channel)
    {
        while (running)
        {
            Socket s;
            try
            {
                s = l.AcceptSocket();
            }
            catch (Exception)
            {
                return;
            }
            s.NoDelay = true;
            s.SendTimeout = 5000;
            Conn c;
            lock (gate)
            {
                c = new Conn { Id = nextConnId++, Socket = s, Channel = channel };
                conns.Add(c);
            }
            Log($"Connection #{c.Id} opened on port {((IPEndPoint)l.LocalEndpoint).Port}" + (channel >= 0 ? $" (channel {channel})" : " (main)"));
            new Thread(() => ReceiveLoop(c)) { IsBackground = true, Name = "conn " + c.Id }.Start();
        }
    }

    /// <summary>Reassembles client frames: [Int16 N][Int16 id][Int16 N][body N-4].</summary>
    void ReceiveLoop(Conn c)
    {
        var pending = new List<byte>();
        byte[] buf = new byte[4096];
        try
        {
            while (true)
            {
                int n = c.Socket.Receive(buf);
                if (n <= 0)
                {
                    break;
                }
                pending.AddRange(buf.AsSpan(0, n).ToArray());
                while (pending.Count >= 2)
                {
                    int size = BitConverter.ToInt16(pending.ToArray(), 0);
                    if (size < 4)
                    {
                        throw new InvalidDataException("bad frame size " + size);
                    }
                    if (pending.Count < size + 2)
                    {
                        break;
                    }
                    byte[] payload = pending.GetRange(2, size).ToArray();
                    pending.RemoveRange(0, size + 2);
                    short id = BitConverter.ToInt16(payload, 0);
                    byte[] body = payload.AsSpan(4).ToArray();
                    lock (gate)
                    {
                        if (c.Closed)
                        {
                            return;
                        }
                        Log($"#{c.Id} {c.Name}: {(PacketNames.TryGetValue(id, out var name) ? name : "packet " + id)}");
                        try
                        {
                            Dispatch(c, id, new PacketReader(body));
                        }
                        catch (Exception e)
                        {
                            Log($"#{c.Id} request {id} failed: {e.Message}");
                        }
                    }
                }
            }
        }
        catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidDataException)
        {
        }
        lock (gate)
        {
            Drop(c);
        }
    }

    internal void Send(Conn c, PacketWriter p)
    {
        if (c == null || c.Closed)
        {
            return;
        }
        try
        {
            c.Socket.Send(p.ToFrame());
        }
        catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
        {
            c.Closed = true;
            c.Socket.Close();
        }
    }

    /// <summary>Runs act under the lock after the given seconds.</summary>
    internal void After(double seconds, Action act)
    {
        timers.Add((DateTime.UtcNow.AddSeconds(seconds), act));
    }

    void TimerLoop()
    {
        while (running)
        {
            Thread.Sleep(50);
            lock (gate)
            {
                var due = timers.Where(t => t.Due <= DateTime.UtcNow).ToList();
                timers.RemoveAll(t => due.Contains(t));
                foreach (var t in due)
                {
                    try
                    {
                        t.Act();
                    }
                    catch (Exception e)
                    {
                        Log("Timed step failed: " + e.Message);
                    }
                }
            }
        }
    }

    /// <summary>Connection gone: leave the room and the lobby, tell the others.</summary>
    void Drop(Conn c)
    {
        c.Closed = true;
        try { c.Socket.Close(); } catch (ObjectDisposedException) { }
        if (!conns.Remove(c))
        {
            return;
        }
        Log($"Connection #{c.Id} ({c.Name}) closed");
        if (c.Room != null)
        {
            RemoveFromRoom(c.Room, c.Room.SeatOf(c.Acc), false);
        }
        if (c.InLobby)
        {
            TellUserGone(c.Channel, c.Acc);
        }
        c.Acc = null;
    }

    void Dispatch(Conn c, short id, PacketReader r)
    {
        switch (id)
        {
            case Pid.RegReq: OnReg(c, r); break;
            case Pid.UserLoginReq: OnLogin(c, r); break;
            case Pid.RollingReq: OnRolling(c, r); break;
            case Pid.ChannelInfoReq:
            case Pid.ChannelInfoReqBp: OnChannelInfo(c); break;
            default:
                if (c.Acc == null)
                {
                    Log($"#{c.Id}: ignored, not logged in");
                    return;
                }
                DispatchMember(c, id, r);
                break;
        }
    }

    void DispatchMember(Conn c, short id, PacketReader r)
    {
        switch (id)
        {
            case Pid.ChatReq: OnChat(c, r); break;
            case Pid.NoticeReq: OnNotice(c, r); break;
            case Pid.MemoReq: OnMemo(c, r); break;
            case Pid.FreeChargeReq: OnFreeCharge(c, r); break;
            case Pid.StoreBoxReq: OnStoreBox(c, r); break;
            case Pid.StoreBoxListReq: OnStoreBoxList(c); break;
            case Pid.UserInfoReq: OnUserInfo(c, r); break;
            case Pid.CreateRoomReq: OnCreateRoom(c, r); break;
            case Pid.EnterRoomReq: OnEnterRoom(c, r); break;
            case Pid.LeaveRoomReq: OnLeaveRoom(c); break;
            case Pid.StartGameReq: OnStartGame(c, r); break;
            case Pid.UserInviteReq: OnInvite(c, r); break;
            case Pid.UserAgreeInviteRes: OnInviteAnswer(c, r); break;
            case Pid.KickoutUserReq: OnKick(c, r); break;
            case Pid.VoteKickoutRes: OnKickVote(c, r); break;
            case Pid.BettingRes:
            case Pid.AbandonCardRes:
            case Pid.ChangeTrumpRes:
            case Pid.RegameJoinRes:
                if (c.Room?.Hand != null)
                {
                    c.Room.Hand.OnRequest(c.Room.SeatOf(c.Acc), id, r);
                }
                break;
            default:
                Log($"#{c.Id}: no reply for packet {id}");
                break;
        }
    }
}
