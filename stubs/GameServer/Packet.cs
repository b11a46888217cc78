// Stand-in for the game's server: packet ids and the little-endian reader/writer.
using System.Text;

namespace GameServer;

/// <summary>Packet ids, the same values as the client's pid.cs.</summary>
public static class Pid
{
    public const short UserLoginReq = 0x02, UserLoginRes = 0x03, ChatReq = 0x04, ChatRes = 0x05;
    public const short UserInfoReq = 0x06, UserInfoRes = 0x07, DeleteUserInfo = 0x08, RoomInfoRes = 0x09;
    public const short CreateRoomReq = 0x0A, EnterRoomReq = 0x0B, EnterRoomRes = 0x0C;
    public const short LeaveRoomReq = 0x0D, LeaveRoomRes = 0x0E;
    public const short UserInviteReq = 0x0F, UserAgreeInviteReq = 0x10, UserAgreeInviteRes = 0x11;
    public const short KickoutUserReq = 0x13, VoteKickoutReq = 0x14, VoteKickoutRes = 0x15;
    public const short StartGameReq = 0x18, UserListRes = 0x19, DeleteUserList = 0x1A;
    public const short RoomList = 0x1B, DeleteRoomList = 0x1C, JackpotChip = 0x1D;
    public const short NoticeReq = 0x1E, NoticeRes = 0x1F, ChannelInfoReq = 0x20, ChannelInfoRes = 0x21;
    public const short MemoReq = 0x22, MemoRes = 0x23, RollingRes = 0x24;
    public const short FreeChargeReq = 0x25, FreeChargeRes = 0x26;
    public const short StoreBoxReq = 0x27, StoreBoxRes = 0x28, StoreBoxListReq = 0x29, StoreBoxListRes = 0x2A;
    public const short DivFirstCard = 0x2B, DivCard = 0x2C;
    public const short BettingReq = 0x2D, BettingRes = 0x2E, BettingResult = 0x2F;
    public const short StandAbandonCardReq = 0x30, AbandonCardRes = 0x31, AbandonCardResult = 0x32;
    public const short GameSituation = 0x33, ViewCloseCard = 0x34, GameResult = 0x35;
    public const short RegReq = 0x36, RegRes = 0x37;
    public const short ChangeTrumpReq = 0x38, ChangeTrumpRes = 0x39, ChangeTrumpResult = 0x3A;
    public const short RollingReq = 0x3B, ChannelInfoReqBp = 0x3D;
    public const short RegameJoinReq = 0x3E, RegameJoinRes = 0x3F, RegameJoinResult = 0x40;
}

/// <summary>Builds one server-to-client frame: [Int16 L][Int16 id][Int16 L][body], L = 4 + body length.</summary>
public sealed class PacketWriter
{
    readonly MemoryStream body = new MemoryStream();
    readonly BinaryWriter w;

    public short Id { get; }

    public PacketWriter(short id)
    {
        Id = id;
        w = new BinaryWriter(body);
    }

    public PacketWriter U8(int v) { w.Write((byte)v); return this; }
    public PacketWriter U32(long v) { w.Write((uint)v); return this; }
    public PacketWriter I32(int v) { w.Write(v); return this; }
    public PacketWriter I64(long v) { w.Write(v); return this; }

    /// <summary>Fixed width UTF-8, NUL padded, truncated to the width.</summary>
    public PacketWriter Str(string s, int width)
    {
        byte[] b = new byte[width];
        if (s != null)
        {
            byte[] enc = Encoding.UTF8.GetBytes(s);
            Array.Copy(enc, b, Math.Min(enc.Length, width));
        }
        w.Write(b);
        return this;
    }

    public byte[] ToFrame()
    {
        w.Flush();
        short size = (short)(4 + body.Length);
        var frame = new MemoryStream();
        var fw = new BinaryWriter(frame);
        fw.Write(size);
        fw.Write(Id);
        fw.Write(size);
        fw.Write(body.ToArray());
        fw.Flush();
        return frame.ToArray();
    }
}

/// <summary>Reads a request body field by field; a short body reads as zeros.</summary>
public sealed class PacketReader
{
    readonly byte[] data;
    int pos;

    public PacketReader(byte[] body) { data = body; }

    byte[] Take(int n)
    {
        byte[] b = new byte[n];
        int avail = Math.Max(0, Math.Min(n, data.Length - pos));
        Array.Copy(data, pos, b, 0, avail);
        pos += n;
        return b;
    }

    public byte U8() => Take(1)[0];
    public uint U32() => BitConverter.ToUInt32(Take(4), 0);
    public long I64() => BitConverter.ToInt64(Take(8), 0);

    /// <summary>Fixed width UTF-8, cut at the first NUL.</summary>
    public string Str(int width)
    {
        string s = Encoding.UTF8.GetString(Take(width));
        int end = s.IndexOf('\0');
        return end >= 0 ? s.Substring(0, end) : s;
    }
}
