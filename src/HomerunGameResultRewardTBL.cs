/*
 * Loads point-range reward rows from HomerunGameResult.table and turns an earned point total into
 * a reward item. GetRewardItemData scans the rows in file order and wraps the first matching row's
 * item ID and quantity in a new ItemUnitEx. Initialize must populate the list first, and Destroy
 * clears it.
 */
using UnityEngine;
using System.Collections.Generic;

//HomerunGameResultRewardTBL
//이 파일은 CSTableLoader.exe 도구로 자동 생성됩니다.
/// <summary>
/// 항목별 설정 클래스
/// </summary>
public class HomerunGameResultRewardData
{
    //획득 포인트 MIN
    public int pointMin;

    //획득 포인트 MAX
    public int pointMax;

    //보상 아이템 ID
    public int rewardItem;

    //보상 아이템 수량
    public int rewardItem_Value;
}


/// <summary>
/// 데이터 테이블 클래스
/// </summary>
public class HomerunGameResultRewardTBL : Singleton<HomerunGameResultRewardTBL>, ITable
{
    private List<HomerunGameResultRewardData> lstData;

    public HomerunGameResultRewardTBL()
    {
        lstData = new List<HomerunGameResultRewardData>();
    }

    public override string ToString()
    {
        return string.Format("HomerunGameResultRewardTBL 데이터 수 : {0}", lstData.Count);
    }

    /// <summary>
    /// 테이블 초기화
    /// </summary>
    /// <returns></returns>
    public bool Initialize()
    {
        return LoadData(@"Table/", @"HomerunGameResult.table");
    }

    /// <summary>
    /// 테이블 초기화 해제
    /// </summary>
    public void Destroy()
    {
        lstData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader rd = new TableReader();

				string[] values;
        HomerunGameResultRewardData tmpData = null;
        int column;

        if (!rd.Open(path, file)) return false;

				// Each line must hold at least four integer columns, in the order min point, max
				// point, item ID and quantity; a short or non-numeric line throws out of the
				// loader instead of returning false.
				while( rd.ReadLine(out values) )
				{
	            tmpData = new HomerunGameResultRewardData();

	            column = 0;
	            tmpData.pointMin = int.Parse(values[column++]);
	            tmpData.pointMax = int.Parse(values[column++]);
	            tmpData.rewardItem = int.Parse(values[column++]);
	            tmpData.rewardItem_Value = int.Parse(values[column++]);
	            lstData.Add(tmpData);
				}
        rd.Close();

        return true;
    }

    public static bool GetRewardItemData(int point, out ItemUnitEx itemData)
    {
        foreach (HomerunGameResultRewardData _data in Inst.lstData)
        {
            // Ranges are inclusive at both ends, so with a row 0–999 a point of 999 matches it. A
            // point outside every range logs a mapping error, sets itemData to null and returns
            // false, so callers must check the result before using the item.
            if (_data.pointMin <= point && point <= _data.pointMax)
            {
                itemData = new ItemUnitEx(_data.rewardItem, _data.rewardItem_Value);
                return true;
            }
        }

        Debug.LogErrorFormat("[{0}] Table data Mapping error! Point = {1}", Singleton<HomerunGameResultRewardTBL>.Inst.ToString(), point);
        itemData = null;
        return false;
    }

}
