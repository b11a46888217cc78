// Stand-in for the game's server: rooms (create, enter, quick enter, leave), robots, start, invite and kick-out votes.
namespace GameServer;

public sealed partial class Server
{
    /// <summary>Seconds a fresh room waits for its author's start click before the auto poll may start it.</summary>
    public double FreshRoomWait { get; set; } = 10;

    readonly List<Room> rooms = new List<Room>();
    readonly List<byte[]> decks = new List<byte[]>();
    uint nextRobot = 2000;

    /// <summary>
    /// Stacks the first cards of a coming hand's deck, dealt in seat order (tests and the console
    /// use it); the rest of that deck is shuffled. Hands without a stacked deck are all shuffled.
    /// </summary>
    public void StackDeck(params byte[] cards)
    {
        lock (gate)
        {
            decks.Add(cards);
        }
    }

    internal byte[] NextDeck()
    {
        var d = decks.Count > 0 ? decks[0] : new byte[0];
        decks.Remove(d);
        return d;
    }

    internal long Jackpot => jackpot;

    /// <summary>JACKPOT_CHIP with the current amount to every member.</summary>
    internal void TellJackpot()
    {
        foreach (var o in conns.Where(o => o.Acc != null))
        {
            Send(o, new PacketWriter(Pid.JackpotChip).I64(jackpot));
        }
    }

    Account NewRobot()
    {
        uint n = nextRobot++;
        return new Account { Number = n, Id = "robot" + n, Nickname = "로봇" + (n - 1999), Sex = (byte)(n % 2 == 0 ? 1 : 2), Chips = StartChips };
    }

    static PacketWriter EnterRoomRes(int result, int gameId, long gameCnt)
    {
        return new PacketWriter(Pid.EnterRoomRes).U8(result).U8(gameId).I64(gameCnt);
    }

    static PacketWriter RoomInfo(Room room)
    {
        return new PacketWriter(Pid.RoomInfoRes).Str(room.Title, 30).Str(room.Password, 20).Str(room.Author, 30)
            .I64(room.BaseChip).I64(0).I64(room.BaseChip).U8(room.Rule).U8(room.Number);
    }

    internal void SendToRoom(Room room, PacketWriter p)
    {
        foreach (var s in room.Humans)
        {
            Send(s.Conn, p);
        }
    }

    void OnCreateRoom(Conn c, PacketReader r)
    {
        byte gameId = r.U8(), rule = r.U8(), die = r.U8();
        string title = r.Str(30), password = r.Str(5);
        long baseChip = r.I64();
        if (!c.InLobby || c.Room != null)
        {
            return;
        }
        if (c.Acc.Chips < baseChip)
        {
            Send(c, EnterRoomRes(4, gameId, 0));
            return;
        }
        var room = CreateRoom(c, gameId, rule, die, title, password, baseChip);
        if (room == null)
        {
            Send(c, EnterRoomRes(2, gameId, 0));
            return;
        }
        SeatPlayer(c, room);
    }

    /// <summary>A new room of the player's channel with its robot seated; null when all 255 numbers are used.</summary>
    Room CreateRoom(Conn c, byte gameId, byte rule, byte die, string title, string password, long baseChip)
    {
        var used = rooms.Where(x => x.Channel == c.Channel).Select(x => (int)x.Number).ToHashSet();
        int number = Enumerable.Range(0, 255).FirstOrDefault(n => !used.Contains(n), -1);
        if (number < 0)
        {
            return null;
        }
        var room = new Room
        {
            Channel = c.Channel,
            Number = (byte)number,
            GameId = gameId,
            Rule = gameId == 3 && rule > 1 ? (byte)0 : rule,
            DieEntry = die,
            Title = title.Length > 0 ? title : c.Acc.Nickname + "님의 방",
            Password = password,
            Author = c.Acc.Id,
            BaseChip = baseChip,
        };
        rooms.Add(room);
        room.Seats[1] = new Seat { Acc = NewRobot() };
        Log($"Room {room.Number} made on channel {room.Channel}: game {gameId}, rule {room.Rule}, stake {baseChip}" + (die > 0 ? $", die entry {die}" : ""));
        BroadcastUser(room.Channel, room.Seats[1].Acc, room.Number);
        return room;
    }

    /// <summary>
    /// Number 255 is a quick enter: the fullest open room of that game and stake, else a new one.
    /// Failures: 1 no such room, 2 full, 3 wrong password, 4 fewer chips than the stake.
    /// </summary>
    void OnEnterRoom(Conn c, PacketReader r)
    {
        byte number = r.U8(), gameId = r.U8();
        long baseChip = r.I64();
        string password = r.Str(5);
        if (!c.InLobby || c.Room != null)
        {
            return;
        }
        Room room;
        if (number == 255)
        {
            room = rooms.Where(x => x.Channel == c.Channel && x.GameId == gameId && x.BaseChip == baseChip
                    && x.Password.Length == 0 && x.DieEntry == 0 && x.SeatedCount < 5)
                .OrderByDescending(x => x.SeatedCount).FirstOrDefault();
            if (room == null)
            {
                if (c.Acc.Chips < baseChip)
                {
                    Send(c, EnterRoomRes(4, gameId, 0));
                    return;
                }
                room = CreateRoom(c, gameId, gameId == 0 ? (byte)1 : (byte)0, 0, "", "", baseChip);
            }
        }
        else
        {
            room = rooms.FirstOrDefault(x => x.Channel == c.Channel && x.Number == number);
        }
        byte result = 0;
        if (room == null) result = 1;
        else if (room.SeatedCount >= 5) result = 2;
        else if (room.Password.Length > 0 && room.Password != password) result = 3;
        else if (c.Acc.Chips < room.BaseChip) result = 4;
        if (result != 0)
        {
            Send(c, EnterRoomRes(result, room?.GameId ?? gameId, 0));
            return;
        }
        SeatPlayer(c, room);
    }

    /// <summary>
    /// ENTER_ROOM_RES, the player's own USER_INFO_RES, the other seats', ROOM_INFO_RES (and
    /// GAME_SITUATION during a hand); the seated get the newcomer; the channel gets the lists.
    /// </summary>
    void SeatPlayer(Conn c, Room room)
    {
        int seat = Array.FindIndex(room.Seats, s => s == null);
        room.Seats[seat] = new Seat { Acc = c.Acc, Conn = c };
        c.Room = room;
        c.InvitedTo = null;
        Log($"{c.Acc.Id} sits at seat {seat} of room {room.Number}");
        Send(c, EnterRoomRes(0, room.GameId, room.HandsPlayed + 1));
        Send(c, UserInfo(c.Acc, seat, room.Number, 0));
        for (int i = 0; i < 5; i++)
        {
            if (i != seat && room.Seats[i] != null)
            {
                Send(c, UserInfo(room.Seats[i].Acc, i, room.Number, 0));
            }
        }
        Send(c, RoomInfo(room));
        if (room.Hand != null && room.Hand.Running)
        {
            Send(c, room.Hand.Situation());
        }
        foreach (var s in room.Humans.Where(s => s.Conn != c))
        {
            Send(s.Conn, UserInfo(c.Acc, seat, room.Number, 0));
            Send(s.Conn, RoomInfo(room));
        }
        BroadcastUser(room.Channel, c.Acc, room.Number);
        BroadcastRoom(room);
    }

    /// <summary>
    /// During a hand, and while its result is shown, the player's leave is a reservation (1), asked
    /// again it is withdrawn (2); reserved leaves are done after the result (HandOver).
    /// </summary>
    void OnLeaveRoom(Conn c)
    {
        var room = c.Room;
        if (room == null)
        {
            return;
        }
        int seat = room.SeatOf(c.Acc);
        if (room.Hand != null && room.Hand.IsDealtIn(seat))
        {
            var s = room.Seats[seat];
            s.LeaveReserved = !s.LeaveReserved;
            SendToRoom(room, new PacketWriter(Pid.LeaveRoomRes).U8(s.LeaveReserved ? 1 : 2).U8(seat));
            return;
        }
        RemoveFromRoom(room, seat, true);
    }

    /// <summary>
    /// Frees a seat: LEAVE_ROOM_RES 0 to the leaver (when told), DELETE_USER_INFO to the others, the
    /// hand folds the seat; the room closes when no member is left, and the author passes on.
    /// </summary>
    internal void RemoveFromRoom(Room room, int seat, bool tellLeaver)
    {
        var s = seat >= 0 ? room.Seats[seat] : null;
        if (s == null)
        {
            return;
        }
        room.Seats[seat] = null;
        if (s.Conn != null)
        {
            s.Conn.Room = null;
            if (tellLeaver)
            {
                Send(s.Conn, new PacketWriter(Pid.LeaveRoomRes).U8(0).U8(seat));
            }
        }
        Log($"{s.Acc.Id} leaves seat {seat} of room {room.Number}");
        SendToRoom(room, new PacketWriter(Pid.DeleteUserInfo).U8(seat));
        if (room.Kick != null && room.Kick.Target == s.Acc)
        {
            room.Kick = null;
        }
        room.Hand?.SeatLeft(seat);
        if (s.Conn != null && !s.Conn.Closed)
        {
            BroadcastUser(room.Channel, s.Acc, 255);
        }
        if (s.IsRobot)
        {
            TellUserGone(room.Channel, s.Acc);
        }
        if (!room.Humans.Any())
        {
            DeleteRoom(room);
            return;
        }
        if (room.Author == s.Acc.Id)
        {
            room.Author = room.Humans.First().Acc.Id;
            SendToRoom(room, RoomInfo(room));
        }
        BroadcastRoom(room);
    }

    void DeleteRoom(Room room)
    {
        room.Hand?.Abort();
        room.Hand = null;
        rooms.Remove(room);
        Log($"Room {room.Number} on channel {room.Channel} closed");
        foreach (var s in room.Seats.Where(s => s != null && s.IsRobot))
        {
            TellUserGone(room.Channel, s.Acc);
        }
        foreach (var o in ChannelConns(room.Channel))
        {
            Send(o, new PacketWriter(Pid.DeleteRoomList).U8(room.GameId).U32(room.Number));
        }
    }

    /// <summary>Admin room close: the hand's bets go back, everyone is sent to the lobby.</summary>
    void CloseRoom(Room room)
    {
        SendToRoom(room, NoticeRes(3, 1, 0, "방이 폐쇄되었습니다."));
        room.Hand?.Abort();
        room.Hand = null;
        foreach (var s in room.Humans.ToList())
        {
            RemoveFromRoom(room, room.SeatOf(s.Acc), true);
        }
    }

    /// <summary>
    /// Starts a hand when none runs and two seated players have the stake. A fresh room waits for
    /// its author's click (type 1) or FreshRoomWait seconds; after that the auto poll (type 0) starts it.
    /// </summary>
    void OnStartGame(Conn c, PacketReader r)
    {
        byte type = r.U8();
        var room = c.Room;
        if (room == null || room.Hand != null)
        {
            return;
        }
        bool authorClick = type == 1 && room.Author == c.Acc.Id;
        bool fresh = room.HandsPlayed == 0 && (DateTime.UtcNow - room.Created).TotalSeconds < FreshRoomWait;
        if (fresh && !authorClick)
        {
            return;
        }
        foreach (var s in room.Seats.Where(s => s != null && s.IsRobot && s.Acc.Chips < room.BaseChip * 10))
        {
            s.Acc.Chips = StartChips;
        }
        if (room.Seats.Count(s => s != null && s.Acc.Chips >= room.BaseChip) < 2)
        {
            return;
        }
        room.Hand = new Hand(this, room);
        room.Hand.Start();
    }

    /// <summary>After a hand's result: new chips to the channel, own profiles to the members, reserved leaves done.</summary>
    internal void HandOver(Room room)
    {
        foreach (var s in room.Seats.Where(s => s != null))
        {
            BroadcastUser(room.Channel, s.Acc, room.Number);
            if (!s.IsRobot)
            {
                SendOwnInfo(s.Conn);
            }
        }
        for (int i = 0; i < 5; i++)
        {
            if (room.Seats[i] != null && room.Seats[i].LeaveReserved && rooms.Contains(room))
            {
                RemoveFromRoom(room, i, true);
            }
        }
    }

    /// <summary>Invites a lobby player of the same channel: USER_AGREE_INVITE_REQ names the inviter and the room.</summary>
    void OnInvite(Conn c, PacketReader r)
    {
        string id = r.Str(30);
        var room = c.Room;
        var target = conns.FirstOrDefault(o => o.Acc != null && o.Acc.Id == id && o.InLobby && o.Channel == c.Channel && o.Room == null);
        if (room == null || target == null)
        {
            Log($"#{c.Id}: nobody to invite as '{id}'");
            return;
        }
        target.InvitedTo = room;
        target.InvitedBy = c.Acc.Id;
        Send(target, new PacketWriter(Pid.UserAgreeInviteReq).Str(c.Acc.Id, 30).Str(c.Acc.Nickname, 30).Str(room.Title, 30)
            .I64(c.Acc.Chips).I64(room.BaseChip).U8(c.Acc.Sex).U8(room.Number));
    }

    /// <summary>On agree the invitee enters the room it was invited to, if that room still has a seat.</summary>
    void OnInviteAnswer(Conn c, PacketReader r)
    {
        byte agree = r.U8();
        string inviter = r.Str(30);
        var room = c.InvitedTo;
        c.InvitedTo = null;
        if (agree != 1 || room == null || c.InvitedBy != inviter || !rooms.Contains(room) || c.Room != null)
        {
            return;
        }
        if (room.SeatedCount >= 5 || c.Acc.Chips < room.BaseChip)
        {
            Send(c, EnterRoomRes(room.SeatedCount >= 5 ? 2 : 4, room.GameId, 0));
            return;
        }
        SeatPlayer(c, room);
    }

    /// <summary>
    /// Kick-out vote: the other members (not the asker, not the target) get VOTE_KICKOUT_REQ; the
    /// asker counts as one yes. More yes than half of the voters (asker included) removes the target.
    /// </summary>
    void OnKick(Conn c, PacketReader r)
    {
        string nickname = r.Str(30), reason = r.Str(30);
        var room = c.Room;
        int target = room == null ? -1 : Array.FindIndex(room.Seats, s => s != null && s.Acc.Nickname == nickname);
        if (target < 0 || room.Seats[target].Acc == c.Acc || room.Kick != null)
        {
            return;
        }
        var kick = new Kick { Target = room.Seats[target].Acc, Agree = 1 };
        foreach (var s in room.Humans.Where(s => s.Acc != kick.Target))
        {
            kick.Voters.Add(s.Acc);
        }
        kick.Answered.Add(c.Acc);
        room.Kick = kick;
        foreach (var s in room.Humans.Where(s => s.Acc != kick.Target && s.Acc != c.Acc))
        {
            Send(s.Conn, new PacketWriter(Pid.VoteKickoutReq).U8(target).Str(nickname, 30).Str(reason, 30));
        }
        CheckKick(room);
    }

    void OnKickVote(Conn c, PacketReader r)
    {
        byte agree = r.U8();
        var kick = c.Room?.Kick;
        if (kick == null || !kick.Voters.Contains(c.Acc) || !kick.Answered.Add(c.Acc))
        {
            return;
        }
        kick.Agree += agree == 1 ? 1 : 0;
        CheckKick(c.Room);
    }

    void CheckKick(Room room)
    {
        var kick = room.Kick;
        if (kick.Agree * 2 > kick.Voters.Count)
        {
            room.Kick = null;
            Log($"Vote removes {kick.Target.Id} from room {room.Number}");
            RemoveFromRoom(room, room.SeatOf(kick.Target), true);
        }
        else if (kick.Answered.Count >= kick.Voters.Count)
        {
            room.Kick = null;
            Log($"Vote keeps {kick.Target.Id} in room {room.Number}");
        }
    }
}
