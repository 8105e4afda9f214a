using System.Collections;
using System.Globalization;
using System.Net;
using System.Net.Sockets;

namespace Garlania
{
    /// <summary>
    /// Where the client is, for the login packet and the region checks: its address and its
    /// country. Both are read on the device itself, so no request leaves it.
    /// </summary>
    public static class Analytics
    {
        public static string ClientIP { get; private set; } = string.Empty;

        /// <summary>
        /// Two-letter country code of the device's region.
        /// </summary>
        public static string ClientCountry { get; private set; } = string.Empty;

        public static IEnumerator GetClientIP()
        {
            ClientIP = IPAddress.Loopback.ToString();
            foreach (IPAddress address in Dns.GetHostAddresses(Dns.GetHostName()))
            {
                if (address.AddressFamily == AddressFamily.InterNetwork)
                {
                    ClientIP = address.ToString();
                    break;
                }
            }

            ClientCountry = RegionInfo.CurrentRegion.TwoLetterISORegionName;
            yield break;
        }
    }
}
