using System.Collections.Generic;

/// <summary>
/// One request of each protocol in flight at a time: Lock refuses a protocol that is already
/// locked, and the handler of its answer calls Unlock (PacketWriter unlocks one that fails to go out).
/// </summary>
public static class Packet
{
	private static readonly HashSet<int> locked = new HashSet<int>();

	public static bool Lock(PROTOCOL_TYPE type) { return Lock((int)type); }

	public static bool Lock(PROTOCOL_TYPE_AX type) { return Lock((int)type); }

	public static bool Lock(PROTOCOL_TYPE_CX type) { return Lock((int)type); }

	public static void Unlock(PROTOCOL_TYPE type) { Unlock((int)type); }

	public static void Unlock(PROTOCOL_TYPE_AX type) { Unlock((int)type); }

	public static void Unlock(PROTOCOL_TYPE_CX type) { Unlock((int)type); }

	private static bool Lock(int type)
	{
		lock (locked)
		{
			return locked.Add(type);
		}
	}

	private static void Unlock(int type)
	{
		lock (locked)
		{
			locked.Remove(type);
		}
	}
}
