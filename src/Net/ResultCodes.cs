// 결과 코드: the codes the packet handlers answer with. A handler's Net.Result carries a server
// half and a client half; these name them.

/// <summary> Result byte of the equipment replies. </summary>
public enum RET
{
    OK = 0,
    FAILED,
    NO_EQUIP,
    NO_EQUIP_EXP,
}

/// <summary> Result byte of the item exchange and event replies. </summary>
public enum ResultCode
{
    SUCCESS = 0,
}

/// <summary> Server half of a client-made result. </summary>
public enum RESULE_TYPE
{
    RT_SUCCESS = 0,
    RT_TIME_ERROR,
}

/// <summary> Client half of a client-made result: what went wrong on this side. </summary>
public enum ERROR_CODE
{
    NONE = 0,
    TC_RELEASE_NOT_EXIST,
    SEASON_HRDERBY_ROUND_NULL,
}

public static class ERROR_CODEExtensions
{
    public static string ToLogString(this ERROR_CODE code)
    {
        return string.Format("[{0}:{1}]", (int)code, code);
    }
}

/// <summary> Server half of a season result. </summary>
public static class RError
{
    public const ushort OK = 0;
    public const ushort CANT_CLIENT_USE_MATCH = 1;
}

/// <summary> Client half of a season result that is an error to show. </summary>
public static class RErrorKR
{
    public const ushort SEASON_COMMON_HRDERBY_ERROR = 1001;
    public const ushort SEASON_COMMON_HRDERBY_ERROR_APPLY = 1002;
    public const ushort SEASON_COMMON_HRDERBY_ERROR_MY_RANK = 1003;
    public const ushort SEASON_COMMON_HRDERBY_ERROR_RANK = 1004;
}

/// <summary> Client half of a season result that tells the derby's state. </summary>
public static class RInformation
{
    public const ushort SEASON_COMMON_HRDERBY_READY = 2001;
    public const ushort SEASON_COMMON_HRDERBY_PLAY = 2002;
    public const ushort SEASON_COMMON_HRDERBY_FINISH = 2003;
}
