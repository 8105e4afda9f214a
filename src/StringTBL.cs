using UnityEngine;




//====================================================================================================
// Table에 등록된 문자열 데이터를 관리하는 객체
//====================================================================================================
public partial class StringTBL : Singleton<StringTBL>, ITable
{
	/// <summary>
	/// Logging is off, so a missing system string shows up only as empty text.
	/// </summary>
	private StringList    lstString = new StringList("System", false);

	public override string ToString()
	{
		return lstString.ToString();
	}

    /// <summary>
    /// 초기화
    /// </summary>
    public bool Initialize()
    {
        return lstString.Load(_path._resPath + _path._languagePath, _file.STRING_SYSTEM, false);
    }
    
    /// <summary>
    /// 제거
    /// </summary>
    public void Destroy()
    {
        lstString.Clear();
    }

	/// <summary>
	/// 문자열 얻기
	/// </summary>
	/// <param name="stringID">문자열 고유번호</param>
	/// <param name="contryType">나라 설정(기본값 공백)</param>
	/// <returns></returns>
	public static string GetString(int stringID, int contryType = 0)
	{
        // An unknown ID gives an empty string. contryType outside 0 to 4 throws.
        return Singleton<StringTBL>.Inst.lstString.GetString(stringID, contryType);
	}
}
