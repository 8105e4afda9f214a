/// <summary>
/// System protocol IDs 1 to 10 sit between BEGIN at 0 and END at 100. The connect, reconnect,
/// server connect and resume check IDs each pair with a result ID one higher.
/// </summary>
public enum PROTOCOL_SYSTEM
{
    PROTOCOL_SYSTEM_BEGIN = 0,
    NET_CONNECT = 1,
    NETCONNECT_RESULT = 2,
    NET_USER_RECONNECT = 3,
    NET_USER_RECONNECT_RESULT = 4,
    HEART_BEAT = 5,
    NET_SERVER_CONNECT = 6,
    NET_SERVER_CONNECT_RESULT = 7,
    NET_RESUME_CHECK_CONNECTION = 8,
    NET_RESUME_CHECK_CONNECTION_RESULT = 9,
    PTEST = 10,
    PROTOCOL_SYSTEM_END = 100,
}
