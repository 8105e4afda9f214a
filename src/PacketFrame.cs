using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// The framing of the game's socket protocol, the same at both ends. A frame is a header of
/// HEADER_SIZE bytes (body length int32, protocol ushort, encrypt type byte, sequence byte, all
/// little-endian) and then the body. A pET_AES body is a fresh 16-byte IV followed by the AES-CBC
/// cipher text of the plain body, with the key made from the connect UUID by MakeKey.
/// </summary>
public static class PacketFrame
{
	public const int HEADER_SIZE = 8;

	public static byte[] MakeKey(string connectUUID)
	{
		return SHA256.HashData(Encoding.UTF8.GetBytes(connectUUID));
	}

	public static byte[] Encode(ushort protocol, PACKET_ENCRYPT_TYPE encrypt, byte sequence, byte[] body, int length, byte[] key)
	{
		byte[] payload = new byte[length];
		Buffer.BlockCopy(body, 0, payload, 0, length);
		if (encrypt == PACKET_ENCRYPT_TYPE.pET_AES)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Key = key;
				aes.GenerateIV();
				byte[] cipher = aes.EncryptCbc(payload, aes.IV);
				payload = new byte[aes.IV.Length + cipher.Length];
				Buffer.BlockCopy(aes.IV, 0, payload, 0, aes.IV.Length);
				Buffer.BlockCopy(cipher, 0, payload, aes.IV.Length, cipher.Length);
			}
		}

		byte[] frame = new byte[HEADER_SIZE + payload.Length];
		BitConverter.TryWriteBytes(new Span<byte>(frame, 0, 4), payload.Length);
		BitConverter.TryWriteBytes(new Span<byte>(frame, 4, 2), protocol);
		frame[6] = (byte)encrypt;
		frame[7] = sequence;
		Buffer.BlockCopy(payload, 0, frame, HEADER_SIZE, payload.Length);
		return frame;
	}

	/// <summary>
	/// Reads one whole frame and returns its plain body. False when the stream ends first.
	/// </summary>
	public static bool Read(Stream stream, byte[] key, out ushort protocol, out byte sequence, out byte[] body)
	{
		protocol = 0;
		sequence = 0;
		body = null;

		byte[] header = new byte[HEADER_SIZE];
		if (ReadFully(stream, header) == false)
			return false;

		int length = BitConverter.ToInt32(header, 0);
		protocol = BitConverter.ToUInt16(header, 4);
		PACKET_ENCRYPT_TYPE encrypt = (PACKET_ENCRYPT_TYPE)header[6];
		sequence = header[7];
		if (length < 0)
			throw new InvalidDataException("negative packet length " + length);

		body = new byte[length];
		if (ReadFully(stream, body) == false)
			return false;

		if (encrypt == PACKET_ENCRYPT_TYPE.pET_AES)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Key = key;
				byte[] iv = new byte[16];
				Buffer.BlockCopy(body, 0, iv, 0, 16);
				body = aes.DecryptCbc(new ReadOnlySpan<byte>(body, 16, body.Length - 16), iv);
			}
		}
		return true;
	}

	static bool ReadFully(Stream stream, byte[] buffer)
	{
		int offset = 0;
		while (offset < buffer.Length)
		{
			int read = stream.Read(buffer, offset, buffer.Length - offset);
			if (read <= 0)
				return false;
			offset += read;
		}
		return true;
	}
}
