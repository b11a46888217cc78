/*
 * Builds and parses fixed-size binary packets through a little-endian BinaryWriter and
 * BinaryReader. Outgoing packets call Make_Header, then the Write overloads, then Get_Buffer.
 * Incoming packets call Read_Header first, because it creates the reader that the Read overloads
 * use. Subclasses set the body length in fixsize and build packets in Write.
 */
using System;
using UnityEngine;
using System.IO;

public class Proto_Base
{
    public Int16 id;                                // 프로토콜번호
    public Int16 size;                              // 전체 크기
    protected MemoryStream ms;

    protected BinaryWriter bw;
    protected BinaryReader br;
    protected byte[] btBuffer;

    public Proto_Base()
    {

    }


    public void Read(ref Int64 buf)
    {
        buf = br.ReadInt64();
    }

    public void Read(ref UInt32 buf)
    {
        buf = br.ReadUInt32();
    }

    public void Read(ref Byte buf)
    {
        buf = br.ReadByte();
    }

    public void Read(ref Int32 buf)
    {
        buf = br.ReadInt32();
    }

    /// <summary>
    /// Reads exactly size bytes, then cuts the text at the first NUL, so bytes 61 62 00 00 with
    /// size 4 give "ab".
    /// </summary>
    public void Read(ref string s, int size)
    {
        s = System.Text.Encoding.UTF8.GetString(br.ReadBytes(size));
        byte[] b = new byte[1];
        string n = System.Text.Encoding.UTF8.GetString(b); // Null 널문자.

        int end = s.IndexOf(n);
        if (end >= 0)
            s = s.Substring(0, end);
    }

    //--------------------------------------------------------------------------
    public void Write(string s, int size)
    {
        // Pads the field with zeros to exactly size bytes. For example, "abc" with size 5 writes
        // 61 62 63 00 00. Longer text is cut to size bytes, and null writes only zeros.
        byte[] b = new byte[size];
        if (s != null)
        {
            byte[] enc = System.Text.Encoding.UTF8.GetBytes(s);
            int sz = enc.Length;

            if (sz > size) sz = size;
            Array.Copy(enc, b, sz);
        }

        bw.Write(b);
    }

    //--------------------------------------------------------------------------
    public void Write(byte buf)
    {
        bw.Write(buf);
    }

    public void Write(UInt32 buf)
    {
        bw.Write(buf);
    }

    //--------------------------------------------------------------------------
    public void Write(Int32 buf)
    {
        bw.Write(buf);
    }

    //--------------------------------------------------------------------------
    public void Write(Int64 buf)
    {
        bw.Write(buf);
    }

    //--------------------------------------------------------------------------
    public static Int16 Get_Type(byte[] input)
    {
        // Reads the first two bytes of input as an Int16 and changes no fields.
        MemoryStream ms = new MemoryStream(input, false);
        BinaryReader br = new BinaryReader(ms);


        return br.ReadInt16();
    }


    public virtual Int16 fixsize()
    {
        return 0;
    }

    public void Make_Header(byte pid)
    {
        id = pid;
        size = fixsize();                                                   // 프로토콜 크기

        btBuffer = new byte[size + 2];                                      // 헤더용 2바이트 추가!!
        ms = new MemoryStream(btBuffer, true);
        bw = new BinaryWriter(ms);

        // Writes the header as three Int16 values: size, id, then size again.
        bw.Write(size);
        bw.Write(id);
        bw.Write(size);
    }

    public void Read_Header(byte[] input)
    {
        // 프로토콜 헤더 분석
        ms = new MemoryStream(input, false);
        br = new BinaryReader(ms);

        // Leaves the reader past these four bytes, where the Read overloads continue.
        id = br.ReadInt16();
        size = br.ReadInt16();
    }

    public byte[] Get_Buffer()
    {
        // Closing the writer ends all writing, so call this only after every Write.
        bw.Close();
        ms.Close();

        return btBuffer;
    }

    public virtual byte[] Write()
    {

        return null;
    }
}
