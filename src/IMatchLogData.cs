// 메치로그 데이터 조합 인터페이스.
public interface IMatchLogData
{
    /// <summary>
    /// Implementers return the file name, field names and match data as separate strings.
    /// </summary>
    string GetFileNameString();
    string GetFieldNameString();
    string GetMatchDataString();
}
