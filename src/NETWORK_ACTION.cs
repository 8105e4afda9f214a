public enum NETWORK_ACTION
{
    // 설계상으로만 존재하는 액션
    eNET_ONCONNECT, // 연결 수신
    eNET_RECV_TCP, // 패킷 수신
    eNET_RECV_UDP,
    eNET_ONDISCONNECT, // 연결 끊어짐
    /// <summary>
    /// eNET_MAX is the count, 4, following the implicit values 0-3.
    /// </summary>
    eNET_MAX, // 타입수
}
