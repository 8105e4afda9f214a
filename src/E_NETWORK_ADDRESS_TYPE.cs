/// <summary>
/// Internal enum for an address given either as an IP address (0) or a domain (1).
/// </summary>
internal enum E_NETWORK_ADDRESS_TYPE
{
	eNAT_IPADDRESS,
	eNAT_DOMAIN,
}
