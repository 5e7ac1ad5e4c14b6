// Stand-in for the game's ZPackage: a byte buffer with typed writes/reads and base64 text.
using System;
using System.IO;

public class ZPackage
{
    MemoryStream m_stream = new MemoryStream();
    BinaryWriter m_writer;
    BinaryReader m_reader;

    public ZPackage()
    {
        m_writer = new BinaryWriter(m_stream);
        m_reader = new BinaryReader(m_stream);
    }

    public ZPackage(string data) : this()
    {
        m_writer.Write(Convert.FromBase64String(data));
        m_stream.Position = 0;
    }

    public void Write(int data) => m_writer.Write(data);
    public void Write(long data) => m_writer.Write(data);
    public void Write(float data) => m_writer.Write(data);
    public void Write(bool data) => m_writer.Write(data);
    public void Write(string data) => m_writer.Write(data ?? "");
    public void Write(Vector2i v) { m_writer.Write(v.x); m_writer.Write(v.y); }

    public int ReadInt() => m_reader.ReadInt32();
    public long ReadLong() => m_reader.ReadInt64();
    public float ReadSingle() => m_reader.ReadSingle();
    public bool ReadBool() => m_reader.ReadBoolean();
    public string ReadString() => m_reader.ReadString();
    public Vector2i ReadVector2i() => new Vector2i(ReadInt(), ReadInt());

    public string GetBase64()
    {
        m_writer.Flush();
        return Convert.ToBase64String(m_stream.ToArray());
    }

    public void SetPos(int pos) => m_stream.Position = pos;
}
