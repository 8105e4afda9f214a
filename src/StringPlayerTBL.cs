using UnityEngine;




//====================================================================================================
// Table에 등록된 문자열 데이터를 관리하는 객체
//====================================================================================================
public class StringPlayerTBL : Singleton<StringPlayerTBL>, ITable
{
	/// <summary>
	/// Logging is off by default, so an unknown ID quietly yields an empty string.
	/// </summary>
	private StringList    lstString = new StringList("Player");

	public override string ToString()
	{
		return lstString.ToString();
	}

    /// <summary>
    /// 초기화
    /// </summary>
    public bool Initialize()
    {
        return lstString.Load(_path._resPath + _path._languagePath, _file.STRING_PLAYER, false);
    }

    /// <summary>
    /// 제거
    /// </summary>
    public void Destroy()
    {
        lstString.Clear();
    }

	/// <summary>
	/// 문자열 데이터 얻기
	/// </summary>
	/// <param name="stringID">문자열 고유번호</param>
	/// <returns>찾지 못하면 null 리턴</returns>
	public static StringData GetData(int stringID)
	{
		// Returns null for an unknown ID without logging.
		return Singleton<StringPlayerTBL>.Inst.lstString.GetData(stringID);
	}

	/// <summary>
	/// 문자열 얻기
	/// </summary>
	/// <param name="stringID">문자열 고유번호</param>
	/// <param name="contryType">나라 설정(기본값 없음)</param>
	/// <returns>찾지 못하면 빈 문자열 리턴</returns>
	public static string GetString(int stringID, int contryType=0)
	{
		// contryType indexes the five-slot array directly, so it must be 0 to 4.
		return Singleton<StringPlayerTBL>.Inst.lstString.GetString(stringID, contryType);
	}
}
