/*
 * Loads roster rows from the tab-style table file "TBData/RuleRoster.txt" into a list and serves
 * lookups by the pair of uID and step. Initialize fills the list through LoadData, GetData reads
 * it through the singleton instance, and Destroy empties it.
 */
using UnityEngine;
using System.Collections.Generic;

public class RuleRosterTBL : Singleton<RuleRosterTBL>, ITable
{
    /// <summary>
    /// Rows keep file order, and lookups scan this list from the start.
    /// </summary>
    private List<RuleRosterData> lstData;

    public RuleRosterTBL()
    {
        lstData = new List<RuleRosterData>();
    }

    public override string ToString()
    {
        return string.Format("[RuleRosterTBL] Count = {0}", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBData/", "RuleRoster.txt");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();

        if (tr.Open(path, file, false))
        {
            string[] items;

            while (tr.ReadLine(out items) == true)
            {
                // Each line needs 15 integer columns: uID, lineupIndex, lineupPosition, step,
                // desc, then ten player IDs; a short or non-numeric line throws.
                int index = 0;

                RuleRosterData pd = new RuleRosterData();

                // uID 파싱.
                pd.uID = int.Parse(items[index++]);

                // lineupIndex, lineupPosition 파싱.
                pd.lineupIndex = int.Parse(items[index++]);
                pd.lineupPosition = int.Parse(items[index++]);
                
                // step, desc 파싱.
                pd.step = int.Parse(items[index++]);
                pd.desc = int.Parse(items[index++]);

                // playerID 파싱.
                for(int i=0;i<10;i++)
                {
                    pd.playerID[i] = int.Parse(items[index++]);

                    // Only positive IDs add to playerCount, so IDs 5, 0, 7 and seven zeros give a
                    // count of 2.
                    if (pd.playerID[i] > 0)
                        pd.playerCount++;
                }

                lstData.Add(pd);
            }

            tr.Close();
        }
        else
        {
            return false;
        }

        return true;
    }

    private bool TryGetData(int uID, int step, out RuleRosterData data)
    {
        for (int i = 0; i < lstData.Count; i++)
        {
            // When two rows share uID and step, the first one loaded wins.
            if(lstData[i].uID == uID &&
                lstData[i].step == step)
            {
                data = lstData[i];

                return true;
            }
        }

        data = null;

        return false;
    }

    public static RuleRosterData GetData(int uID,int step)
    {
        RuleRosterData data = null;

        // A missing key is logged, not thrown, so callers get null and must check it.
        if (Singleton<RuleRosterTBL>.Inst.TryGetData(uID,step, out data) == false)
        {
            Debug.LogFormat("[RuleRosterTBL.GetData]Table이 가지고 있지 않은 키입니다.key={0},{1}",
                Singleton<RuleRosterTBL>.Inst.ToString(),uID,step);
        }

        return data;
    }
}
