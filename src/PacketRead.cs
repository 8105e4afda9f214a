using System.IO;
using System.Text;

/// <summary>
/// Reads the body of one received packet in the order the server wrote it, little-endian. A string
/// is a ushort byte count and then its bytes: UTF-16 for ReadString, UTF-8 for ReadStringA, the
/// same way PacketWriter writes them.
/// </summary>
public class PacketRead
{
	private readonly BinaryReader reader;

	public PacketRead(byte[] body)
	{
		reader = new BinaryReader(new MemoryStream(body ?? new byte[0], false));
	}

	public byte ReadByte() { return reader.ReadByte(); }

	public bool ReadBoolean() { return reader.ReadByte() != 0; }

	public short ReadInt16() { return reader.ReadInt16(); }

	public ushort ReadUInt16() { return reader.ReadUInt16(); }

	public int ReadInt32() { return reader.ReadInt32(); }

	public uint ReadUInt32() { return reader.ReadUInt32(); }

	public long ReadInt64() { return reader.ReadInt64(); }

	public float ReadFloat() { return reader.ReadSingle(); }

	public double ReadDouble() { return reader.ReadDouble(); }

	public byte[] ReadBytes(int count) { return reader.ReadBytes(count); }

	public string ReadString()
	{
		ushort length = reader.ReadUInt16();
		return Encoding.Unicode.GetString(reader.ReadBytes(length));
	}

	public string ReadStringA()
	{
		ushort length = reader.ReadUInt16();
		return Encoding.UTF8.GetString(reader.ReadBytes(length));
	}
}
