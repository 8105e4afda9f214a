/*
 * Loads the equipment exchange table into a singleton-held list and looks up rows by slot kind and
 * slot number. Initialize reads the TBL file EquipExchangeListTBL through TableReader and parses
 * five integer columns per row in a fixed order. GetData only finds rows after Initialize has
 * succeeded, and Destroy empties the list.
 */
using System.Collections.Generic;

/// <summary> 장비 교환 소모재료, 소모포인트 테이블 </summary>
public class EquipExchangeTBLData {
    public int slotKind;				    // 슬롯 타입
    public int slotNo;					    // 슬롯 번호
    public int rewardItemUID;			    // 보상 아이템
    public int rewardItemCount;			    // 보상 아이템 카운트
    public int exchangeNeedPoint;		    // 교환에 필요한 포인트
}

/// <summary> 장비 교환 소모재료, 소모포인트 테이블(리스트 관리) </summary>
public class EquipExchangeListTBL : Singleton<EquipExchangeListTBL>, ITable 
{
    //-------------------------------------------------------------
    // 생성자
    //-------------------------------------------------------------
    public EquipExchangeListTBL() 
    {
        lstData = new List<EquipExchangeTBLData>();
    }

    //-------------------------------------------------------------
    // public 변수/함수
    //-------------------------------------------------------------        
    public List<EquipExchangeTBLData> lstData { get; private set; }

    public new string ToString() {
        return string.Format("EquipExchangeListTBL({0})", lstData.Count);
    }

    //-------------------------------------------------------------

    //public volume - static
    public static EquipExchangeTBLData GetData(int kind, int index)
    {
        // Linear scan in load order. When several rows share the same slotKind and slotNo, the
        // first one loaded wins; an unknown pair, or a lookup before loading, returns null.
        foreach (EquipExchangeTBLData data in Inst.lstData)
        {
            if(data.slotKind == kind &&
                data.slotNo == index)
            {
                return data;
            }
        }
        return null;
    }

    #region ITable

    //-------------------------------------------------------------
    public bool Initialize() {
        return LoadData("TBL", "EquipExchangeListTBL");
    }

    public void Destroy() {
        lstData.Clear();
    }

    //-------------------------------------------------------------
    private bool LoadData(string path, string file) 
    {
        TableReader reader = new TableReader();
        // false comes back only when the file cannot be opened. A row with too few columns throws
        // from the indexer, and a non-integer field throws from int.Parse.
        if(reader.Open(path, file, false) == false) {
            return false;
        }

        string[] line;
        while(reader.ReadLine(out line)) 
        {
            EquipExchangeTBLData data = new EquipExchangeTBLData();
            int i = 0;

            data.slotKind = int.Parse(line[i++]);
            data.slotNo = int.Parse(line[i++]);
            data.rewardItemUID = int.Parse(line[i++]);
            data.rewardItemCount = int.Parse(line[i++]);
            data.exchangeNeedPoint = int.Parse(line[i++]);
            

            // Rows are appended to whatever lstData already holds, so loading again without
            // Destroy keeps the earlier rows too.
            lstData.Add(data);
        }
        reader.Close();

        return true;
    }

    #endregion
}
