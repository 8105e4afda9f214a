using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

public class StadiumTBL : Singleton<StadiumTBL> , ITable
{
    private Dictionary<int, StadiumData> dicData;

    public StadiumTBL()
    {
        dicData = new Dictionary<int, StadiumData>();
    }

    public new string ToString()
    {
        return string.Format(Module1.kg<string>(2237454596u), dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData(Module1.kf<string>(893929039u), Module1.kf<string>(3900054534u));
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        string[] fields;
        TableReader tableReader = new TableReader();
        if (tableReader.Open(path, file, false))
        {
            while (tableReader.ReadLine(out fields))
            {
                StadiumData stadiumData = new StadiumData();
                int num2 = 0;
                stadiumData.uID = int.Parse(fields[num2++]);
                stadiumData.name = fields[num2++];
                stadiumData.regionName = fields[num2++];
                stadiumData.resource = fields[num2++];
                // Four columns between resource and icon are skipped, so the field order here must
                // match the file's column order exactly.
                num2++;
                num2++;
                num2++;
                num2++;
                stadiumData.icon = fields[num2++];
                stadiumData.penceL = float.Parse(fields[num2++], CultureInfo.InvariantCulture);
                stadiumData.penceC = float.Parse(fields[num2++], CultureInfo.InvariantCulture);
                stadiumData.penceR = float.Parse(fields[num2++], CultureInfo.InvariantCulture);
                stadiumData.length = float.Parse(fields[num2++], CultureInfo.InvariantCulture);
                stadiumData.home = int.Parse(fields[num2++]);
                stadiumData.szInitial = fields[num2++];
                // Only the value 1 counts as true; any other integer reads as false.
                stadiumData.isUsed = ((int.Parse(fields[num2++]) == 1) ? true : false);
                stadiumData.isDome = ((int.Parse(fields[num2++]) == 1) ? true : false);
                stadiumData.HRFlashPath = fields[num2++];
                stadiumData.HRFirePath = fields[num2++];
                stadiumData.displayPath = fields[num2++];
                stadiumData.timePath = fields[num2++];
                stadiumData.lensFlareData = new StadiumLensFlareData();
                stadiumData.lensFlareData.path_day = fields[num2++];
                stadiumData.lensFlareData.path_night = fields[num2++];
                stadiumData.lensFlareData.changeInning = int.Parse(fields[num2++]);
                // A duplicate uID makes Add throw, which stops the rest of the load.
                dicData.Add(stadiumData.uID, stadiumData);
            }
            tableReader.Close();
            return true;
        }
        // If the file cannot be opened, the table stays empty.
        return false;
    }

    public static StadiumData GetData(int uID)
    {
        StadiumData value = null;
        // A missing ID is logged and returns null, so callers must check the result.
        if (!Singleton<StadiumTBL>.Inst.dicData.TryGetValue(uID, out value))
        {
            Debug.LogErrorFormat(Module1.kg<string>(3377444345u), Singleton<StadiumTBL>.Inst.ToString(), uID);
        }
        return value;
    }

    public static List<int> GetUsableStadiumIDs()
    {
        // Capacity is the full table size, an upper bound on the used count.
        List<int> list = new List<int>(Singleton<StadiumTBL>.Inst.dicData.Count);
        foreach (KeyValuePair<int, StadiumData> item in Singleton<StadiumTBL>.Inst.dicData)
        {
            if (item.Value.isUsed)
            {
                list.Add(item.Key);
            }
        }
        return list;
    }

    public static Dictionary<int, StadiumData> GetDicData()
    {
        // This is the live dictionary, not a copy, so changes to it affect every lookup.
        return Singleton<StadiumTBL>.Inst.dicData;
    }
}
