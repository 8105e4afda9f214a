/*
 * Loads guide rows from a table file into a dictionary keyed by UID, and answers lookups by UID or
 * by a main/sub scene pair. Every static query reads the dictionary of the shared singleton
 * instance, so Initialize must have filled it first. Destroy empties the dictionary but keeps the
 * instance. The scene queries scan every entry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;




/// <summary>
/// One guide row: the scene pair it belongs to, three flags, position and size values, a guide type
/// and one description per language.
/// </summary>
public class StringGuideData
{
	public int UID;
	public int mainScene;
	public int subScene;
	public bool isActive;
	public bool isIMGActive;
	public bool isHighlight;
    public int posX;
    public int posY;
    public int width;
    public int height;
    public GuideType guideType;
    /// <summary>
    /// Holds five slots; LoadData fills them by casting GameSetting.LANGUAGE values to indexes, so
    /// each value used there must be in 0..4.
    /// </summary>
    public string[] szDesc = new string[5];
}

//====================================================================================================
// Table에 등록된 가이드 문자열 데이터를 관리하는 객체
//====================================================================================================
public class StringGuideTBL : Singleton<StringGuideTBL>, ITable
{
	private Dictionary<int, StringGuideData>    dicData;				// 가이드 문자열

	public StringGuideTBL()
	{
		dicData = new Dictionary<int, StringGuideData>();
	}
	
	public override string ToString()
	{
		return string.Format("가이드 문자열 수: {0}", dicData.Count);
	}

    /// <summary>
    /// 초기화
    /// </summary>
    public bool Initialize()
    {
        return LoadData(_path._resPath + _path._languagePath, _file.STRING_GUIDE);
    }

    /// <summary>
    /// 제거
    /// </summary>
    public void Destroy()
    {
        dicData.Clear();
    }



    /// <summary>
    /// XML 파일 기반으로 가이드 문자열 데이터 로드
    /// </summary>
    /// <param name="path">경로</param>
    /// <param name="file">파일</param>
    /// <returns>성공/실패 여부</returns>
    private bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        // If the open fails, this returns false before any row is read and leaves dicData
        // unchanged.
        if (tr.Open(path, file, false) == false)
            return false;

        string[] row;
        StringGuideData data = null;
        int col;
        // Columns are read strictly in order through col++, so each row needs sixteen cells. A
        // short row throws, and a non-numeric cell in a numeric column makes int.Parse throw.
        while (tr.ReadLine(out row))
        {
            data            = new StringGuideData();
            col             = 0;

            data.UID            = int.Parse(row[col++]);
            data.mainScene      = int.Parse(row[col++]);
            data.subScene       = int.Parse(row[col++]);
            // Flags are stored as integers: 0 gives false, and any other value, such as 1 or -1,
            // gives true.
            data.isActive       = (int.Parse(row[col++]) != 0) ? true : false;
            data.isIMGActive    = (int.Parse(row[col++]) != 0) ? true : false;
            data.isHighlight    = (int.Parse(row[col++]) != 0) ? true : false;
            data.posX           = int.Parse(row[col++]);
            data.posY           = int.Parse(row[col++]);
            data.width          = int.Parse(row[col++]);
            data.height         = int.Parse(row[col++]);
            data.guideType      = (GuideType)int.Parse(row[col++]);
            data.szDesc[(int)GameSetting.LANGUAGE.KOR]  = row[col++];
            data.szDesc[(int)GameSetting.LANGUAGE.ENG]  = row[col++];
            data.szDesc[(int)GameSetting.LANGUAGE.SPA]  = row[col++];
            data.szDesc[(int)GameSetting.LANGUAGE.JPN]  = row[col++];
            data.szDesc[(int)GameSetting.LANGUAGE.CHI]  = row[col++];

            // Add throws on a repeated UID, so each UID may appear only once. Calling Initialize
            // twice without Destroy throws on the first row.
            dicData.Add(data.UID, data);
        }
        tr.Close();

        return true; 
    }

    /// <summary>
    /// 데이터 반환
    /// </summary>
    /// <param name="UID">가이드 문자열 번호</param>
    /// <returns>찾지 못한 경우 null 반환</returns>
    public static StringGuideData GetData(int UID)
    {
        StringGuideData re = null;
        // A missing UID is logged as an error and null is returned, so callers must check the
        // result.
        if (Singleton<StringGuideTBL>.Inst.dicData.TryGetValue(UID, out re) == false)
            Debug.LogErrorFormat("{0} Not found UID[ {1} ]", Singleton<StringGuideTBL>.Inst.ToString(), UID);

        return re;
    }

    /// <summary>
    /// 해당 씬 가이드 활성화 여부 반환
    /// </summary>
	public static bool GetActiveByScene(int mainScene, int subScene)
	{
		// Returns true at the first active entry that matches both scene numbers. Inactive matches
		// are skipped, and an empty table gives false.
		foreach (var pair in Singleton<StringGuideTBL>.Inst.dicData)
		{
			if (pair.Value.mainScene == mainScene
                && pair.Value.subScene == subScene
				&& pair.Value.isActive)
				return true;
		}
	
		return false;
	}

    /// <summary>
    /// Collects every active entry for the scene pair into a new list, in dictionary enumeration
    /// order. When nothing matches, it returns an empty list, never null.
    /// </summary>
    public static List<StringGuideData> GetDataListByScene(int mainScene, int subScene)
    {
        List<StringGuideData> result = new List<StringGuideData>();

        foreach (var pair in Singleton<StringGuideTBL>.Inst.dicData)
        {
            if (pair.Value.mainScene != mainScene)
                continue;

            if (pair.Value.subScene != subScene)
                continue;

            if (pair.Value.isActive == false)
                continue;

            result.Add(pair.Value);
        }

        return result;
    }
}
