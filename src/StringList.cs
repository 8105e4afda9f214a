using UnityEngine;
using System;
using System.Collections.Generic;




//====================================================================================================
// 문자열 데이터를 관리하는 클래스
//====================================================================================================
public class StringList
{
	public string                      tblName { get; private set; }
	public bool                        logView { get; private set; }
	public Dictionary<int, StringData> dicData { get; private set; }



	/// <summary>
	/// With log false, GetString stays silent on unknown IDs.
	/// </summary>
	public StringList(string name, bool log = false)
	{
        tblName = name;
		logView = log;

        dicData = new Dictionary<int, StringData>();
	}
	
	public override string ToString()
	{
		return string.Format("[{0}] 문자열 수: {1}", tblName, dicData.Count);
	}

	/// <summary>
	/// XML 파일 기반으로 문자열 데이터 로드
	/// </summary>
	/// <param name="path">경로+파일 명</param>
	/// <param name="res">res 폴더 사용 여부</param>
	/// <returns>성공/실패 여부</returns>
    public bool Load(string path, bool res)
    {
   		TableReader tr = new TableReader();
		// False only when the file cannot be opened. Parse errors and duplicate IDs throw from
		// LoadData instead.
		if (false == tr.Open(path, res))
			return false;

        return LoadData(tr);
    }

    public bool Load(string path, string file, bool res)
	{
		TableReader tr = new TableReader();
		if (false == tr.Open(path, file, res))
			return false;

        return LoadData(tr);
	}

	/// <summary>
	/// 문자열 리스트 비우기
	/// </summary>
	public void Clear()
	{
        dicData.Clear();
    }

	
	
    /// <summary>
    /// XML 파일 기반으로 문자열 데이터 로드
    /// </summary>
    /// <param name="tr">테이블 리더</param>
    /// <returns>성공/실패 여부</returns>
	private bool LoadData(TableReader tr)
	{
		string[]		row;
		int				col;
		StringData		data = null;
		
		while (tr.ReadLine(out row))
		{
			data			= new StringData();
			col				= 0;
			
			// Column order: ID, then KOR, ENG, SPA, JPN, CHI text.
			data.stringID		= int.Parse(row[col++]);
            SetReplaceName(ref data, GameSetting.LANGUAGE.KOR, row[col++]);
            SetReplaceName(ref data, GameSetting.LANGUAGE.ENG, row[col++]);
            SetReplaceName(ref data, GameSetting.LANGUAGE.SPA, row[col++]);
            SetReplaceName(ref data, GameSetting.LANGUAGE.JPN, row[col++]);
            SetReplaceName(ref data, GameSetting.LANGUAGE.CHI, row[col++]);

            // Add throws on a repeated stringID, which also ends the load before tr.Close.
            dicData.Add(data.stringID, data);
		}
		tr.Close();

        return true;
	}

    /// <summary>
    /// 언어별로 데이터의 변경 이름이 있으면 변경
    /// </summary>
    private void SetReplaceName(ref StringData data, GameSetting.LANGUAGE type, string currName)
    {
        if (data == null)
            return;

        // An empty cell leaves the slot null instead of empty, which StringData.GetString passes
        // straight through.
        if (currName != string.Empty)
        {
            // First the text key becomes Environment.NewLine, then the carriage-return key is
            // replaced in that result.
            data.szString[(int)type] = currName.Replace(Const._replaceKey._text, Environment.NewLine);
            data.szString[(int)type] = data.szString[(int)type].Replace(Const._replaceKey._carriageReturn, Const._replaceValue._carriageReturn);
        }
    }

	/// <summary>
	/// 문자열 데이터 얻기
	/// </summary>
	/// <param name="stringID">문자열 고유번호</param>
	/// <returns>찾지 못하면 null 리턴</returns>
    public StringData GetData(int stringID)
    {
        StringData dd = null;
        if (dicData.TryGetValue(stringID, out dd))
            return dd;
        return null;
    }

	/// <summary>
	/// 문자열 얻기
	/// </summary>
	/// <param name="stringID">문자열 고유번호</param>
	/// <param name="contryType">나라 설정(기본값 없음)</param>
	/// <returns>찾지 못하면 빈 문자열 리턴</returns>
    public string GetString(int stringID, int contryType = 0)
    {
        StringData data = null;
        if (dicData.TryGetValue(stringID, out data))
            return data.GetString(contryType);

        if(logView)
            Debug.LogErrorFormat("{0} Not found StringID[ {1} ] ContryType[ {2} ]", ToString(), stringID, contryType);

        return string.Empty;
    }
}
