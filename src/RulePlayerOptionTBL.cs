/*
 * Loads player option rules, each with a uid, an option type and four sale bytes, and finds one by
 * uid. LoadData reads seven columns per row from Path.RULE_PATH and skips the second. GetData
 * walks the singleton's list directly and returns the first row whose uid matches, or null when
 * none does.
 */
using UnityEngine;
using System.Collections.Generic;

public class RulePlayerOptionData
{
    public int uid = 0;
    public byte optionType = 0;

    public byte leagueSale = 0;
    public byte divisionSale = 0;
    public byte positionSale = 0;
    public byte overallSale = 0;

    public RulePlayerOptionData()
    {
    }
}

public class RulePlayerOptionTBL : Singleton<RulePlayerOptionTBL>, ITable
{
    private const string fileName = "RulePlayerOption";
    private List<RulePlayerOptionData> lstData = null;
    public RulePlayerOptionTBL()
    {
        lstData = new List<RulePlayerOptionData>();
    }

    public override string ToString()
    {
        return string.Format("[Table] RulePlayerOption : {0}개",  lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData(Path.RULE_PATH, string.Concat(Path.TFILE, fileName));
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader hReader = new TableReader();
        if (false == hReader.Open(path, file))
        {
            return false;
        }

        string[] strArray = null;
        RulePlayerOptionData data = null;
        int iColumn = 0;

        while (hReader.ReadLine(out strArray))
        {
            data = new RulePlayerOptionData();
            iColumn = 0;

            data.uid = int.Parse(strArray[iColumn++]);
            iColumn++; //uid_type는 그냥 넘김
            data.optionType = byte.Parse(strArray[iColumn++]);

            // Each sale column is parsed as a byte, so a value above 255 or below 0 makes
            // byte.Parse throw and stops the load part way, leaving the rows already added in the
            // list.
            data.leagueSale = byte.Parse(strArray[iColumn++]);
            data.divisionSale = byte.Parse(strArray[iColumn++]);
            data.positionSale = byte.Parse(strArray[iColumn++]);
            data.overallSale = byte.Parse(strArray[iColumn++]);

            lstData.Add(data);
        }

        hReader.Close();
        return true;
    }

    public static RulePlayerOptionData GetData(int uid)
    {
        // When uids repeat, the earliest loaded row wins and later ones are never returned.
        for (int i = 0; i < Singleton<RulePlayerOptionTBL>.Inst.lstData.Count; i++)
        {
            RulePlayerOptionData data = Singleton<RulePlayerOptionTBL>.Inst.lstData[i];

            if (data.uid != uid)
            {
                continue;
            }

            return data;
        }

        return null;
    }
}
