/*
 * Loads staff roll lines, each with an ID, text and font size, from a table file into a list that
 * keeps the file's row order. Initialize fills the list, Destroy empties it, and GetDataList hands
 * out the list itself.
 */
using UnityEngine;
using System.Collections.Generic;




public class StringStaffrollData
{
    public int nID;
    public string szString;
    public int nFontSize;
}

//====================================================================================================
// Table에 등록된 문자열 데이터를 관리하는 객체
//====================================================================================================
public class StringStaffrollTBL : Singleton<StringStaffrollTBL>, ITable
{
    /// <summary>
    /// Uses a list, not a dictionary, so repeated IDs are kept and entries stay in row order.
    /// </summary>
    private List<StringStaffrollData> lstData = new List<StringStaffrollData>();	// Staffroll용 문자열 리스트

	public override string ToString()
	{
        return string.Format("Staffroll 문자열 수: {0}", lstData.Count);
	}

    /// <summary>
    /// 초기화
    /// </summary>
    public bool Initialize()
    {
        return LoadData(_path._resPath + _path._languagePath, _file.STRING_STAFFROLL);
    }

    /// <summary>
    /// 제거
    /// </summary>
    public void Destroy()
    {
        lstData.Clear();
    }

    /// <summary>
    /// Staffroll 문자열 데이터 로드
    /// </summary>
    /// <param name="path">경로</param>
    /// <param name="file">파일</param>
    /// <returns>성공/실패 여부</returns>
    private bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        // If the open fails, this returns false and leaves the list untouched.
        if (tr.Open(path, file, false) == false)
            return false;

        string[] row;
        StringStaffrollData data = null;
        int col;
        while (tr.ReadLine(out row))
        {
            data = new StringStaffrollData();
            col = 0;

            data.nID            = int.Parse(row[col++]);
            data.szString       = row[col++];
            data.nFontSize      = int.Parse(row[col++]);

            lstData.Add(data);
        }
        tr.Close();

        return true;
    }

    /// <summary>
    /// Staffroll 문자열 리스트 얻기
    /// </summary>
    /// <returns>Staffroll 문자열 리스트</returns>
    public static List<StringStaffrollData> GetDataList()
    {
		// Returns the stored list, not a copy: changes made by a caller show up in the table, and
		// Destroy also empties a list that a caller still holds.
		return Singleton<StringStaffrollTBL>.Inst.lstData;
    }
}
