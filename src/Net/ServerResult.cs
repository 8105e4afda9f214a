/// <summary>
/// The server's result byte of a swap-lineup answer; 0 is success, like every other answer's
/// error byte.
/// </summary>
public enum ServerResult
{
	pSR_OK = 0,
}
