/// <summary>
/// Result of a network call: a success flag, an error message and a SERVER_TYPE. In a default
/// instance, bResult is false and strErrorMessage is null.
/// </summary>
public struct NetworkResult
{
    public bool bResult;
    public string strErrorMessage;
    public SERVER_TYPE ServerType;
}
