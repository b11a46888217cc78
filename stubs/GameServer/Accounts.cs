// Stand-in for the game's server: sign-up and look-ups (REG_REQ), log-in, rolling texts and channel info.
namespace GameServer;

public sealed partial class Server
{
    /// <summary>Chips every new account starts with (100억).</summary>
    public const long StartChips = 10_000_000_000;

    /// <summary>Stakes per game row (0 Baduk, 1 Poker, 2 Stand); a stake of index 2 and up needs 100 × stake chips.</summary>
    static readonly long[][] BaseChips =
    {
        new long[] { 1000, 5000, 10000, 50000, 100000, 500000, 1000000, 5000000, 10000000, 50000000 },
        new long[] { 1000, 5000, 10000, 50000, 100000, 500000, 1000000, 5000000, 10000000, 50000000 },
        new long[] { 100, 500, 1000, 5000, 10000, 50000, 100000, 500000, 1000000, 5000000 },
    };

    static readonly string[] GameNames = { "바둑이", "포커", "맞고", "섯다" };

    readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>(StringComparer.Ordinal);
    uint nextNumber = 1;
    long jackpot = 100_000_000;

    /// <summary>Adds an account directly (tests and the console may seed one).</summary>
    public void AddAccount(string id, string password, string nickname, string google = "", string realName = "", string birthday = "")
    {
        lock (gate)
        {
            var a = NewAccount(id, password, nickname);
            a.Google = google;
            a.RealName = realName;
            a.Birthday = birthday;
        }
    }

    /// <summary>An account by ID, or null (tests drive its chips and counts).</summary>
    public Account AccountOf(string id)
    {
        lock (gate)
        {
            return accounts.GetValueOrDefault(id);
        }
    }

    Account NewAccount(string id, string password, string nickname)
    {
        var a = new Account { Number = nextNumber++, Id = id, Password = password, Nickname = nickname, Chips = StartChips };
        accounts[id] = a;
        return a;
    }

    internal void AddJackpot(long amount) => jackpot += amount;

    Account FindByNickname(string nickname) => accounts.Values.FirstOrDefault(a => a.Nickname == nickname);

    IEnumerable<Conn> ChannelConns(int channel) => conns.Where(o => o.InLobby && o.Channel == channel);

    Conn ConnOf(Account a) => conns.FirstOrDefault(o => o.Acc == a);

    static PacketWriter RegRes(byte type, byte result, byte gameId, byte gameIdBy, Account a)
    {
        return new PacketWriter(Pid.RegRes).U8(type).U8(result).U8(gameId).U8(gameIdBy)
            .Str(a?.Id, 30).Str(a?.Password, 20).Str(a?.Google, 200);
    }

    /// <summary>
    /// REG_REQ: 0 link an existing ID (1 already a member, 2 no ID given, 3 nickname taken, 4 Google
    /// account taken); 1 form sign-up (1 ID taken, 2 ID equals password, 3 password of one repeated
    /// character, 5 nickname taken); 2/7 find (0 found, 1 none); 3/4 ID/nickname check (0 free, 1
    /// taken); 5 recommender check (0 exists, 1 none); 6 Google agreement; 9 multi-ID.
    /// </summary>
    void OnReg(Conn c, PacketReader r)
    {
        byte type = r.U8(), gameId = r.U8(), gameIdBy = r.U8();
        string id = r.Str(30), password = r.Str(20), google = r.Str(100), realName = r.Str(30), sex = r.Str(10);
        string nickname = r.Str(30), birthday = r.Str(100), recommender = r.Str(30);
        accounts.TryGetValue(id, out var existing);
        byte result = 0;
        Account shown = null;
        switch (type)
        {
            case 0:
                if (id.Length == 0) result = 2;
                else if (existing != null) result = 1;
                else if (google.Length > 0 && accounts.Values.Any(a => a.Google == google)) result = 4;
                else if (FindByNickname(id) != null) result = 3;
                else
                {
                    shown = NewAccount(id, password, id);
                    shown.Google = google;
                }
                break;
            case 1:
                if (existing != null) result = 1;
                else if (id == password) result = 2;
                else if (password.Length > 0 && password.All(ch => ch == password[0])) result = 3;
                else if (FindByNickname(nickname) != null) result = 5;
                else
                {
                    shown = NewAccount(id, password, nickname);
                    shown.RealName = realName;
                    shown.Birthday = birthday;
                    shown.Sex = sex == "M" ? (byte)1 : (byte)2;
                    shown.Google = google;
                    shown.Recommender = recommender;
                }
                break;
            case 2:
                shown = google.Length > 0 ? accounts.Values.FirstOrDefault(a => a.Google == google) : null;
                result = shown != null ? (byte)0 : (byte)1;
                break;
            case 7:
                shown = accounts.Values.FirstOrDefault(a => a.RealName.Length > 0 && a.RealName == realName && a.Birthday == birthday);
                result = shown != null ? (byte)0 : (byte)1;
                break;
            case 3:
                result = existing != null ? (byte)1 : (byte)0;
                break;
            case 4:
                result = FindByNickname(nickname) != null ? (byte)1 : (byte)0;
                break;
            case 5:
                result = accounts.ContainsKey(recommender) ? (byte)0 : (byte)1;
                break;
            case 6:
                if (existing != null)
                {
                    existing.GoogleAgree = true;
                    if (google.Length > 0) existing.Google = google;
                }
                result = existing != null ? (byte)0 : (byte)1;
                break;
            case 9:
                if (existing == null || existing.MultiId.Length > 0) result = 1;
                else
                {
                    string multi = id + "2";
                    for (int i = 3; accounts.ContainsKey(multi); i++) multi = id + i;
                    string nick = existing.Nickname + "2";
                    for (int i = 3; FindByNickname(nick) != null; i++) nick = existing.Nickname + i;
                    shown = NewAccount(multi, existing.Password, nick);
                    shown.Sex = existing.Sex;
                    shown.Google = existing.Google;
                    shown.GoogleAgree = existing.GoogleAgree;
                    shown.MultiId = existing.Id;
                    existing.MultiId = multi;
                }
                break;
            default:
                Log($"#{c.Id}: REG_REQ type {type} is not used by the client");
                return;
        }
        Log($"#{c.Id}: REG_REQ type {type} for '{id}' → result {result}");
        Send(c, RegRes(type, result, gameId, gameIdBy, shown));
    }

    /// <summary>Result 0 for a known account and password, else 1; on a channel port the player enters its lobby.</summary>
    void OnLogin(Conn c, PacketReader r)
    {
        r.U32();
        string id = r.Str(30), password = r.Str(20);
        if (!accounts.TryGetValue(id, out var a) || a.Password != password)
        {
            Log($"#{c.Id}: login refused for '{id}'");
            Send(c, new PacketWriter(Pid.UserLoginRes).I32(1).I32(0).U8(0).Str("", 30).Str(" ", 30));
            return;
        }
        var old = ConnOf(a);
        if (old != null && old != c)
        {
            Drop(old);
        }
        if (c.Acc != null && c.Acc != a)
        {
            if (c.Room != null) RemoveFromRoom(c.Room, c.Room.SeatOf(c.Acc), false);
            if (c.InLobby) TellUserGone(c.Channel, c.Acc, c);
        }
        c.Acc = a;
        Log($"#{c.Id}: '{id}' logged in" + (c.Channel >= 0 ? $" to channel {c.Channel}" : ""));
        Send(c, new PacketWriter(Pid.UserLoginRes).I32(0).I32(2).U8(a.GoogleAgree ? 1 : 0)
            .Str(a.RealName.Length > 0 ? a.RealName : a.Nickname, 30).Str(a.MultiId.Length > 0 ? a.MultiId : " ", 30));
        Send(c, UserInfo(a, 255, 255, 0));
        Send(c, new PacketWriter(Pid.JackpotChip).I64(jackpot));
        if (c.Channel >= 0)
        {
            EnterLobby(c);
        }
    }

    /// <summary>USER_INFO_RES (109 bytes).</summary>
    PacketWriter UserInfo(Account a, int position, int roomNumber, int isClientReq)
    {
        return new PacketWriter(Pid.UserInfoRes).U32(a.Number).Str(a.Id, 30).Str(a.Nickname, 30).U8(a.Sex)
            .U8(position).U8(roomNumber).U32(a.Wins).U32(a.Losses).I64(a.Chips).U8(a.FreeChargesLeft)
            .Str("127.0.0.1", 20).U8(isClientReq);
    }

    /// <summary>The player's own profile again after its chips changed.</summary>
    void SendOwnInfo(Conn c)
    {
        int seat = c.Room != null ? c.Room.SeatOf(c.Acc) : -1;
        Send(c, UserInfo(c.Acc, seat >= 0 ? seat : 255, c.RoomNumber, 0));
    }

    void OnRolling(Conn c, PacketReader r)
    {
        byte gameId = r.U8();
        string game = gameId < GameNames.Length ? GameNames[gameId] : "게임";
        var p = new PacketWriter(Pid.RollingRes);
        string[] channel = { $"{game}에 오신 것을 환영합니다.", "채널을 골라 입장하세요.", "즐거운 게임 되세요." };
        string[] lobby = { $"{game} 대기실입니다.", "바로시작으로 빠르게 입장할 수 있습니다.", "쪽지와 금고를 이용해 보세요." };
        string[] notice = { $"{game} 공지사항: 테스트 서버입니다.", "10판 이상 하신 분께 드리는 안내입니다.", "" };
        foreach (var s in channel) p.Str(s, 100);
        foreach (var s in lobby) p.Str(s, 100);
        for (int i = 0; i < 6; i++) p.Str("", 100);
        foreach (var s in notice) p.Str(s, 100);
        p.U32(FreeChargeAmount).U32(3600);
        foreach (var row in BaseChips) foreach (var v in row) p.I64(v);
        foreach (var row in BaseChips) for (int i = 0; i < row.Length; i++) p.I64(i < 2 ? 0 : row[i] * 100);
        p.U32(1).U32(1).U32(0);     // notice_active: notices 0 and 1
        p.U32(0).U32(10).U32(0);    // notice_pansu: notice 1 after ten games
        p.U32(0).U32(0).U32(0);     // muhanEvent_active, refill_active, refill_pansu
        p.I64(0).I64(0).U32(2);     // betting_limitMoney, betting_limitPansu, is_validUser (2: invites allowed)
        Send(c, p);
    }

    void OnChannelInfo(Conn c)
    {
        var p = new PacketWriter(Pid.ChannelInfoRes);
        for (int ch = 0; ch < ChannelCount; ch++)
        {
            p.Str("채널" + (ch + 1), 15).Str("127.0.0.1", 15).I32(ChannelPort(ch)).U32(ChannelConns(ch).Count()).U32(100);
        }
        Send(c, p);
    }
}
