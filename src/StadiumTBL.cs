/*
 * Loads stadium rows from a table file into a dictionary keyed by uID and serves them through
 * static lookups on the singleton instance. Initialize must run before the static accessors return
 * anything useful, since they all read that instance's dictionary, and Destroy empties it again.
 */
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
            // Fields are read by position, so a row with too few columns throws
            // IndexOutOfRangeException and a non-numeric value throws FormatException from Parse.
            while (tableReader.ReadLine(out fields))
            {
                StadiumData stadiumData = new StadiumData();
                int index = 0;
                stadiumData.uID = int.Parse(fields[index++]);
                stadiumData.name = fields[index++];
                stadiumData.regionName = fields[index++];
                stadiumData.resource = fields[index++];
                // Columns at indices 4 to 7 are skipped without being read.
                index++;
                index++;
                index++;
                index++;
                stadiumData.icon = fields[index++];
                // With InvariantCulture, "1.5" parses as 1.5 on any device locale; the int.Parse
                // calls use the current culture.
                stadiumData.penceL = float.Parse(fields[index++], CultureInfo.InvariantCulture);
                stadiumData.penceC = float.Parse(fields[index++], CultureInfo.InvariantCulture);
                stadiumData.penceR = float.Parse(fields[index++], CultureInfo.InvariantCulture);
                stadiumData.length = float.Parse(fields[index++], CultureInfo.InvariantCulture);
                stadiumData.home = int.Parse(fields[index++]);
                stadiumData.szInitial = fields[index++];
                // Only the exact value 1 gives true, so 0 or 2 both give false.
                stadiumData.isUsed = (int.Parse(fields[index++]) == 1);
                stadiumData.isDome = (int.Parse(fields[index++]) == 1);
                stadiumData.HRFlashPath = fields[index++];
                stadiumData.HRFirePath = fields[index++];
                stadiumData.displayPath = fields[index++];
                stadiumData.timePath = fields[index++];
                stadiumData.lensFlareData = new StadiumLensFlareData();
                stadiumData.lensFlareData.path_day = fields[index++];
                stadiumData.lensFlareData.path_night = fields[index++];
                stadiumData.lensFlareData.changeInning = int.Parse(fields[index++]);
                // A repeated uID makes Add throw, which ends the load before Close runs.
                dicData.Add(stadiumData.uID, stadiumData);
            }
            tableReader.Close();
            return true;
        }
        // The dictionary is left unchanged when the table cannot be opened.
        return false;
    }

    public static StadiumData GetData(int uID)
    {
        StadiumData value = null;
        // A missing id logs an error and returns null, so callers must check the result.
        if (!Singleton<StadiumTBL>.Inst.dicData.TryGetValue(uID, out value))
        {
            Debug.LogErrorFormat(Module1.kg<string>(3377444345u), Singleton<StadiumTBL>.Inst.ToString(), uID);
        }
        return value;
    }

    public static List<int> GetUsableStadiumIDs()
    {
        // The capacity is preset to the full count, which is the most entries that can qualify.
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
        // The live dictionary is returned, so any change a caller makes alters the table itself.
        return Singleton<StadiumTBL>.Inst.dicData;
    }
}
