/// <summary>
/// The encryption modes use explicit, non-sequential codes (14, 25 and 13), so they can't be
/// treated as a 0-based range.
/// </summary>
public enum PACKET_ENCRYPT_TYPE
{
    pET_NONE = 14,
    pET_XOR = 25,
    pET_AES = 13,
}
