/*
 * Loads the "pcbangpremiumservicestype_" table, where each row holds a UID followed by five type
 * slots. GetValue looks up a row by UID and returns the value paired with a requested type.
 * Initialize must run before any lookup, and Destroy clears the rows.
 */
using System;
using System.Collections.Generic;

public class ChargePremiumServicesTBLData
{
    public int UID;
    /// <summary>
    /// All three arrays have five entries, and the load loop and GetValue both take their bound
    /// from type.Length.
    /// </summary>
    public int[] type = new int[5];
    public int[] value = new int[5];
	public int[] itemName = new int[5];
}

public class ChargePremiumServicesTypeTBL : Singleton<ChargePremiumServicesTypeTBL>, ITable
{
    private Dictionary<int, ChargePremiumServicesTBLData> dicData;

    public ChargePremiumServicesTypeTBL()
    {
        this.dicData = new Dictionary<int, ChargePremiumServicesTBLData>();
    }

    public string ToString()
    {
        return string.Format("PcBang Count[{0}]", this.dicData.Count);
    }

    public bool Initialize()
    {
        return this.LoadData(StringBoard.TABLE_PATH, "pcbangpremiumservicestype_");
    }

    public void Destroy()
    {
        this.dicData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader tableReader = new TableReader();
        if (!tableReader.Open(path, file, false))
        {
            return false;
        }
        string[] array;
        while (tableReader.ReadLine(out array))
        {
            int num = 0;
            ChargePremiumServicesTBLData chargeMonthData = new ChargePremiumServicesTBLData();
            chargeMonthData.UID = int.Parse(array[num++]);
            num++; // 패키지이름
            // Each slot reads three cells in the order type, item name, value, which is not the
            // field declaration order. Slot 0 reads cells 2 to 4 and slot 4 reads cells 14 to 16,
            // so a row needs 17 cells.
            for (int i = 0; i < chargeMonthData.type.Length; ++i)
            {
                chargeMonthData.type[i] = int.Parse(array[num++]);
                chargeMonthData.itemName[i] = int.Parse(array[num++]);
                chargeMonthData.value[i] = int.Parse(array[num++]);
            }
            this.dicData.Add(chargeMonthData.UID, chargeMonthData);
        }
        tableReader.Close();
        return true;
    }

    public static Dictionary<int, ChargePremiumServicesTBLData> GetData()
    {
        return Singleton<ChargePremiumServicesTypeTBL>.Inst.dicData;
    }

    public static ChargePremiumServicesTBLData GetData(int UID)
    {
        ChargePremiumServicesTBLData result = null;
        if (Singleton<ChargePremiumServicesTypeTBL>.Inst.dicData.TryGetValue(UID, out result) != true)
        {
            return null;
        }
        return result;
    }

    public static int GetValue(int UID, int type)
    {
        // Example: for a row with type {3,7,0,0,0} and value {10,20,0,0,0}, type 7 returns 20. A
        // missing UID or an unmatched type returns 0, which looks the same as a stored 0. When
        // types repeat, the first match wins.
        ChargePremiumServicesTBLData data = GetData(UID);
        if (data != null)
        {
            for (int i = 0; i < data.type.Length; ++i)
            {
                if (type == data.type[i])
                {
                    return data.value[i];
                }
            }
        }
        return 0;
    }
}
