// Stand-in for the game's server: lobby lists, chat, admin notices, memos, free charge, store box, profiles.
namespace GameServer;

public sealed partial class Server
{
    /// <summary>Chips per store-box unit when storing, and when charging back (the client's own figures).</summary>
    const long StoreUnitCost = 1_030_000_000;
    const long StoreUnitValue = 1_000_000_000;

    /// <summary>Free charge: only below 100만 chips, 20 times per account, 100만 each.</summary>
    const long FreeChargeLimit = 1_000_000;
    const long FreeChargeAmount = 1_000_000;

    long nextStoreIdx = 1;

    static PacketWriter UserListRes(Account a, int roomNumber)
    {
        return new PacketWriter(Pid.UserListRes).U32(a.Number).Str(a.Id, 30).Str(a.Nickname, 30).I64(a.Chips).U8(roomNumber);
    }

    static PacketWriter RoomListRes(Room room)
    {
        return new PacketWriter(Pid.RoomList).U32(room.Number).U8(room.GameId).U8(room.SeatedCount)
            .Str(room.Title, 30).I64(room.BaseChip).U8(room.ListRule);
    }

    /// <summary>Tells everyone on the channel (lobby and tables) about a user's place and chips.</summary>
    void BroadcastUser(int channel, Account a, int roomNumber)
    {
        foreach (var o in ChannelConns(channel))
        {
            Send(o, UserListRes(a, roomNumber));
        }
    }

    /// <summary>Tells the channel (but one connection) that a user has gone from its lists.</summary>
    void TellUserGone(int channel, Account a, Conn except = null)
    {
        foreach (var o in ChannelConns(channel).Where(o => o != except))
        {
            Send(o, new PacketWriter(Pid.DeleteUserList).U32(a.Number));
        }
    }

    void BroadcastRoom(Room room)
    {
        foreach (var o in ChannelConns(room.Channel))
        {
            Send(o, RoomListRes(room));
        }
    }

    /// <summary>The newcomer gets every user (robots too) and room of the channel; the others get the newcomer.</summary>
    void EnterLobby(Conn c)
    {
        foreach (var o in ChannelConns(c.Channel))
        {
            Send(c, UserListRes(o.Acc, o.Room != null ? o.Room.Number : 255));
        }
        foreach (var room in rooms.Where(x => x.Channel == c.Channel))
        {
            foreach (var s in room.Seats.Where(s => s != null && s.IsRobot))
            {
                Send(c, UserListRes(s.Acc, room.Number));
            }
            Send(c, RoomListRes(room));
        }
        foreach (var o in ChannelConns(c.Channel).Where(o => o != c))
        {
            Send(o, UserListRes(c.Acc, 255));
        }
    }

    /// <summary>Lobby chat goes to the lobby ("account:message"); table chat to the seats, with the nickname so macro voices find the seat.</summary>
    void OnChat(Conn c, PacketReader r)
    {
        byte type = r.U8(), macro = r.U8();
        r.Str(30);
        string message = r.Str(200);
        if (c.Room != null)
        {
            foreach (var s in c.Room.Humans)
            {
                Send(s.Conn, new PacketWriter(Pid.ChatRes).U8(type).U8(macro).Str(c.Acc.Nickname, 30).Str(message, 200));
            }
        }
        else if (c.InLobby)
        {
            foreach (var o in ChannelConns(c.Channel).Where(o => o.Room == null))
            {
                Send(o, new PacketWriter(Pid.ChatRes).U8(type).U8(macro).Str(c.Acc.Id, 30).Str(message, 200));
            }
        }
    }

    static PacketWriter NoticeRes(int type, int confirm, int forceOut, string message)
    {
        return new PacketWriter(Pid.NoticeRes).U8(type).U8(confirm).U8(forceOut).Str(message, 200);
    }

    /// <summary>
    /// Admin commands (any member may send them here): 0 notice to everyone; 1 shutdown notice with
    /// force-out to everyone; 2 force one user (by account or nickname) out; 3 close a room of the
    /// sender's channel (by number) and send its players to the lobby.
    /// </summary>
    void OnNotice(Conn c, PacketReader r)
    {
        byte type = r.U8();
        string message = r.Str(200).Trim();
        var members = conns.Where(o => o.Acc != null).ToList();
        switch (type)
        {
            case 0:
                members.ForEach(o => Send(o, NoticeRes(0, 1, 0, message)));
                break;
            case 1:
                members.ForEach(o => Send(o, NoticeRes(1, 1, 1, "서버 점검을 시작합니다. 접속을 종료합니다.")));
                break;
            case 2:
                var target = members.FirstOrDefault(o => o.Acc.Id == message || o.Acc.Nickname == message);
                if (target != null)
                {
                    Send(target, NoticeRes(2, 1, 1, "관리자에 의해 접속이 종료되었습니다."));
                }
                break;
            case 3:
                var room = byte.TryParse(message, out byte number) ? rooms.FirstOrDefault(x => x.Channel == c.Channel && x.Number == number) : null;
                if (room != null)
                {
                    CloseRoom(room);
                }
                break;
        }
    }

    /// <summary>Action 1 stores a memo for recv_account (pushed at once if that player is in a lobby); action 0 delivers the next one, or End (2) when none is left.</summary>
    void OnMemo(Conn c, PacketReader r)
    {
        byte action = r.U8();
        r.U8();
        string to = r.Str(30).Trim(), message = r.Str(200);
        if (action == 1)
        {
            if (!accounts.TryGetValue(to, out var recipient))
            {
                Log($"#{c.Id}: memo for unknown account '{to}' dropped");
                return;
            }
            recipient.Memos.Enqueue(new Memo { From = c.Acc.Id, Message = message, Sex = c.Acc.Sex });
            var rc = ConnOf(recipient);
            if (rc != null && rc.InLobby && rc.Room == null)
            {
                SendNextMemo(rc);
            }
        }
        else
        {
            SendNextMemo(c);
        }
    }

    void SendNextMemo(Conn c)
    {
        if (c.Acc.Memos.Count == 0)
        {
            Send(c, new PacketWriter(Pid.MemoRes).U8(2).U8(0).U8(0).Str("", 30).Str("", 200).U8(0));
            return;
        }
        var m = c.Acc.Memos.Dequeue();
        Send(c, new PacketWriter(Pid.MemoRes).U8(1).U8(0).U8(0).Str(m.From, 30).Str(m.Message, 200).U8(m.Sex));
    }

    /// <summary>
    /// Result 253 at 100만 chips or more, 254 while the store box holds units, 255 when the
    /// 20 charges are used up, else 0 and 100만 chips.
    /// </summary>
    void OnFreeCharge(Conn c, PacketReader r)
    {
        byte type = r.U8();
        byte result = 0;
        if (c.Acc.Chips >= FreeChargeLimit) result = 253;
        else if (c.Acc.StoreBox > 0) result = 254;
        else if (c.Acc.FreeChargesLeft <= 0) result = 255;
        else
        {
            c.Acc.Chips += FreeChargeAmount;
            c.Acc.FreeChargesLeft--;
        }
        Send(c, new PacketWriter(Pid.FreeChargeRes).U8(type).U8(result));
        if (result == 0)
        {
            SendOwnInfo(c);
            BroadcastUser(c.Channel, c.Acc, c.RoomNumber);
        }
    }

    /// <summary>
    /// Store box: 0 balance; 1 store N units (N × 1,030,000,000 chips, 255 if short, 254 when stored
    /// already today, 253 after five stores in seven days); 2 charge N units back (N × 1,000,000,000
    /// chips, 255 if the box holds fewer); 3 leaving the box needs no answer.
    /// </summary>
    void OnStoreBox(Conn c, PacketReader r)
    {
        byte type = r.U8();
        long count = r.I64();
        var a = c.Acc;
        byte result = 0;
        if (type == 1 || type == 2)
        {
            bool ok = count > 0 && (type == 1 ? a.Chips >= StoreUnitCost * count : a.StoreBox >= count);
            var stores = a.StoreHistory.Where(e => e.Status == "보관" && e.At > DateTime.Now.AddDays(-7)).ToList();
            if (!ok)
            {
                result = 255;
            }
            else if (type == 1 && stores.Any(e => e.At.Date == DateTime.Now.Date))
            {
                result = 254;
            }
            else if (type == 1 && stores.Count >= 5)
            {
                result = 253;
            }
            else
            {
                a.Chips += type == 1 ? -StoreUnitCost * count : StoreUnitValue * count;
                a.StoreBox += type == 1 ? count : -count;
                a.StoreHistory.Insert(0, new StoreEntry
                {
                    Idx = nextStoreIdx++,
                    At = DateTime.Now,
                    Date = DateTime.Now.ToString("yyyy-MM-dd HH:mm"),
                    Status = type == 1 ? "보관" : "충전",
                    Count = count,
                });
            }
        }
        else if (type != 0)
        {
            return;
        }
        Send(c, new PacketWriter(Pid.StoreBoxRes).U8(result).U8(type).I64(a.Chips).I64(a.StoreBox));
        if (type != 0 && result == 0)
        {
            SendOwnInfo(c);
            BroadcastUser(c.Channel, a, c.RoomNumber);
        }
    }

    /// <summary>The ten newest store-box entries.</summary>
    void OnStoreBoxList(Conn c)
    {
        var list = c.Acc.StoreHistory.Take(10).ToList();
        var p = new PacketWriter(Pid.StoreBoxListRes).U8(0).U8(list.Count);
        for (int i = 0; i < 10; i++)
        {
            var e = i < list.Count ? list[i] : null;
            p.I64(e?.Idx ?? 0).Str(e?.Date, 20).Str(e?.Status, 20).I64(e?.Count ?? 0);
        }
        Send(c, p);
    }

    /// <summary>Profile popup by nickname (members and robots); position 255 so it never lands in the seat table.</summary>
    void OnUserInfo(Conn c, PacketReader r)
    {
        string nickname = r.Str(30);
        var a = FindByNickname(nickname)
            ?? rooms.SelectMany(x => x.Seats).FirstOrDefault(s => s != null && s.Acc.Nickname == nickname)?.Acc;
        if (a == null)
        {
            Log($"#{c.Id}: no user named '{nickname}'");
            return;
        }
        var room = rooms.FirstOrDefault(x => x.SeatOf(a) >= 0);
        Send(c, UserInfo(a, 255, room != null ? room.Number : 255, 1));
    }
}
