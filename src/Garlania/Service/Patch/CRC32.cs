namespace Garlania.Service.Patch
{
    /// <summary>
    /// CRC-32 (the zip/PNG one: reflected polynomial 0xEDB88320) of downloaded bundles. The table
    /// is built once by InitCrcTable before the first GetCRC.
    /// </summary>
    public static class CRC32
    {
        private static uint[] crcTable = null;

        public static void InitCrcTable()
        {
            if (crcTable != null)
                return;

            uint[] table = new uint[256];
            for (uint n = 0; n < 256; ++n)
            {
                uint c = n;
                for (int k = 0; k < 8; ++k)
                {
                    c = ((c & 1) != 0) ? (0xEDB88320u ^ (c >> 1)) : (c >> 1);
                }
                table[n] = c;
            }
            crcTable = table;
        }

        public static uint GetCRC(byte[] data, int length)
        {
            uint crc = 0xFFFFFFFFu;
            for (int i = 0; i < length; ++i)
            {
                crc = crcTable[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
            }
            return crc ^ 0xFFFFFFFFu;
        }
    }
}
