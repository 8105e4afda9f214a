//====================================================================================================
// 언어별 문자열 데이터
//====================================================================================================
public class StringData
{
    public int stringID;
    public string[] szString = new string[5];

    /// <summary>
    /// 언어별 문자열 얻기
    /// </summary>
    public string GetString(int conuntryType = 0)
    {
        // No bounds check: an index outside 0 to 4 throws. A slot whose cell was empty is still
        // null, so this can return null.
        return szString[conuntryType];
    }

    /// <summary>
    /// Text asked for by its key instead of a string id. No table keys its texts so, and the key
    /// is its own text.
    /// </summary>
    public static string GetStringByStrKey(string strKey)
    {
        return strKey;
    }
}
