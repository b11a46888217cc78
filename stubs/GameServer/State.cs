// Stand-in for the game's server: the in-memory state (accounts, connections, rooms, seats).
using System.Net.Sockets;

namespace GameServer;

public sealed class Memo
{
    public string From;
    public string Message;
    public byte Sex;
}

public sealed class StoreEntry
{
    public long Idx;
    public DateTime At;
    public string Date;
    public string Status;
    public long Count;
}

/// <summary>A member account, or a robot's (robots are not in the account table).</summary>
public sealed class Account
{
    public uint Number;
    public string Id;
    public string Password;
    public string Nickname;
    public string RealName = "";
    public string Birthday = "";
    public byte Sex = 1;
    public string Google = "";
    public string Recommender = "";
    public bool GoogleAgree;
    public long Chips;
    public uint Wins;
    public uint Losses;
    public int FreeChargesLeft = 20;
    public long StoreBox;
    public List<StoreEntry> StoreHistory = new List<StoreEntry>();
    public Queue<Memo> Memos = new Queue<Memo>();
    public string MultiId = "";
}

/// <summary>One client connection. Channel is -1 on a main port, else 0..2.</summary>
public sealed class Conn
{
    public int Id;
    public Socket Socket;
    public int Channel;
    public Account Acc;
    public Room Room;
    public int RoomNumber => Room != null ? Room.Number : 255;
    public Room InvitedTo;
    public string InvitedBy;
    public bool Closed;

    public bool InLobby => Acc != null && Channel >= 0;
    public string Name => Acc != null ? Acc.Id : "#" + Id;
}

/// <summary>A seat at a table: a connected member, or a robot (Conn null).</summary>
public sealed class Seat
{
    public Account Acc;
    public Conn Conn;
    public bool LeaveReserved;

    public bool IsRobot => Conn == null;
}

public sealed class Room
{
    public int Channel;
    public byte Number;
    public byte GameId;
    public byte Rule;
    public byte DieEntry;
    public string Title;
    public string Password;
    public string Author;
    public long BaseChip;
    public Seat[] Seats = new Seat[5];
    public long HandsPlayed;
    public DateTime Created = DateTime.UtcNow;
    public int BossSeat;
    public Hand Hand;
    public Kick Kick;

    public int SeatedCount => Seats.Count(s => s != null);
    public IEnumerable<Seat> Humans => Seats.Where(s => s != null && !s.IsRobot);
    public int SeatOf(Account a) => Array.FindIndex(Seats, s => s != null && s.Acc == a);

    /// <summary>ROOM_LIST rule: 10 marks a die room (channel 2 rooms with an entry amount).</summary>
    public byte ListRule => DieEntry > 0 ? (byte)10 : Rule;
}

/// <summary>A running kick-out vote.</summary>
public sealed class Kick
{
    public Account Target;
    public HashSet<Account> Voters = new HashSet<Account>();
    public HashSet<Account> Answered = new HashSet<Account>();
    public int Agree;
}
