/*
 * Loads the rule table into a singleton-held dictionary keyed by uID and serves lookups through
 * the static GetData. Each row supplies nine columns in a fixed order, each parsed as int or byte
 * to match its RuleFutureData field. Initialize must run before GetData, and Destroy empties the
 * dictionary. A missing uID is logged as an error and returned as null rather than thrown.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary> 선물규칙 테이블 </summary>

public class RuleFutureData {
	public int uID;						// uniqueId
	public int nStartMinute;			// min, 시작시간
	public int nExpireMinute;			// min, 만료시간
	public byte btProtectMaxCount;		// 보호 최대횟수 
	public byte btProtectMoneyType;		// 보호에 필요한 재화타입
	public int nProtectMoneyAmount;		// 보호비용
	public byte btReOpenMoneyType;		// 다시뽑기 재화타입
	public int nReOpenMoneyAmount;		// 다시뽑기 비용
	public byte btReOpenMaxCount;		// 다시뽑기 횟수

	public RuleFutureData() {
		uID = 0;
	}
};

/// <summary> 선물규칙 테이블(dicData로 관리) </summary>
public class RuleFutureTBL : Singleton<RuleFutureTBL>, ITable
{
    //-------------------------------------------------------------
    // 생성자
    //-------------------------------------------------------------
    public RuleFutureTBL()
    {
        dicData = new Dictionary<int, RuleFutureData>();
    }

    //-------------------------------------------------------------
    // public 변수/함수
    //-------------------------------------------------------------        
    public new string ToString()
    {
        return string.Format("RuleFutureTBL({0})", dicData.Count);
    }

    #region ITable

    //-------------------------------------------------------------
    public bool Initialize()
    {
        return LoadData("TBL", "RuleFutureTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    //-------------------------------------------------------------
    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (reader.Open(path, file, false) == false)
        {
            return false;
        }

        string[] line;
        while (reader.ReadLine(out line))
        {
            RuleFutureData data = new RuleFutureData();
            int i = 0;

            data.uID = int.Parse(line[i++]);
            data.nStartMinute = int.Parse(line[i++]);
            data.nExpireMinute = int.Parse(line[i++]);
            // byte.Parse accepts only 0 to 255 for the count and money-type columns; anything
            // outside that range throws OverflowException.
            data.btProtectMaxCount = byte.Parse(line[i++]);
            data.btProtectMoneyType = byte.Parse(line[i++]);
            data.nProtectMoneyAmount = int.Parse(line[i++]);
            data.btReOpenMoneyType = byte.Parse(line[i++]);
            data.nReOpenMoneyAmount = int.Parse(line[i++]);
            data.btReOpenMaxCount = byte.Parse(line[i++]);

            // Dictionary.Add throws ArgumentException when two rows share a uID, so uIDs in the
            // file must be unique; the exception also stops the remaining rows from loading.
            dicData.Add(data.uID, data);
        }
        reader.Close();

        return true;
    }
    private RuleFutureData TryGetData(int uID)
    {
        RuleFutureData data = null;
        // Reads through the singleton instance rather than this. If the key is absent, data stays
        // null and an error is logged with the table's ToString text and the requested uID.
        if (Inst.dicData.TryGetValue(uID, out data) == false)
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!",
                                 Inst.ToString(), uID);
        }

        return data;
    }
    #endregion



    //-------------------------------------------------------------
    // member variables
    //-------------------------------------------------------------
    private Dictionary<int, RuleFutureData> dicData;



    //public volume - static
    public static RuleFutureData GetData(int uID)
    {
        return Inst.TryGetData(uID);
    }
}
