/*
 * Loads the equipment point table, one equipKind and point pair per row, into a singleton-held
 * list and looks up a row by equipKind. Initialize must succeed before GetData can find anything,
 * and Destroy clears the list.
 */
using System.Collections.Generic;

/// <summary> 장비 포인트 테이블 </summary>
public class EquipExchangePointData {
    public int equipKind;				// 필요포인트 밸류가 엮여있는 장비 종류
    public int point;					// 개수

    public EquipExchangePointData() {
    }
}

/// <summary> 장비 포인트 테이블(리스트 관리) </summary>
public class EquipExchangePointTBL : Singleton<EquipExchangePointTBL>, ITable
{
    //-------------------------------------------------------------
    // 생성자
    //-------------------------------------------------------------
    public EquipExchangePointTBL()
    {
        lstData = new List<EquipExchangePointData>();
    }

    //-------------------------------------------------------------
    // public 변수/함수
    //-------------------------------------------------------------        
    public List<EquipExchangePointData> lstData { get; private set; }

    public new string ToString()
    {
        return string.Format("EquipExchangePointTBL({0})", lstData.Count);
    }

    #region ITable

    //-------------------------------------------------------------
    public bool Initialize()
    {
        return LoadData("TBL", "EquipExchangePointTBL");
    }

    public void Destroy()
    {
        lstData.Clear();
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
            EquipExchangePointData data = new EquipExchangePointData();
            int i = 0;

            // Column order is fixed: the first field is equipKind and the second is point; any
            // further fields on the row are not read.
            data.equipKind = int.Parse(line[i++]);
            data.point = int.Parse(line[i++]);
            // Rows with a repeated equipKind stay in the list, but GetData returns only the first
            // of them.
            lstData.Add(data);
        }
        reader.Close();

        return true;
    }
    //public volume - static
    public static EquipExchangePointData GetData(int equipKind)
    {       
        // Scans in load order and returns null when no row has the given equipKind, so results
        // need a null check.
        foreach (EquipExchangePointData data in Inst.lstData)
        {
            if(data.equipKind == equipKind)
            {
                return data;
            }
        }
        return null;
    }

    #endregion
}
