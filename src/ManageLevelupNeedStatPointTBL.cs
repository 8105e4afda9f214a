/*
 * Loads a stat-point table keyed by statValue and returns the calcBase and calcPlus pair for a
 * given stat value. Each row becomes one ManageLevelupNeedPointData. Initialize fills the
 * dictionary and Destroy clears it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

//===============================================================
public class ManageLevelupNeedPointData
{
    //---------------------------------------------------------------
	public int	statValue;
    public int  calcBase;
	public int	calcPlus;
}

//===============================================================
public class ManageLevelupNeedPointTBL : Singleton<ManageLevelupNeedPointTBL>, ITable
{
	//===============================================================
	//                      private
	//===============================================================
	private Dictionary<int, ManageLevelupNeedPointData> dicData;

	//===============================================================
	public ManageLevelupNeedPointTBL()
	{
		dicData = new Dictionary<int, ManageLevelupNeedPointData>();
	}

	//===============================================================
	public override string ToString()
	{
		return string.Format("[ManageLevelupNeedPointTBL table] Count {0}", dicData.Count);
	}

	//===============================================================
	public bool Initialize()
	{
		return LoadData(ClientDefine.STR_TABLE_PATH, ClientDefine.STR_LEVELUP_TABLE);
	}

	//===============================================================
	public void Destroy()
	{
		dicData.Clear();
	}

	//===============================================================
	private bool LoadData(string path, string file)
    {
        TableReader table = new TableReader();
        if (table.Open(path, file) == false)
            return false;

        ManageLevelupNeedPointData    data = null;
        string[]                            lineString;
        int                                 idx;

        while (table.ReadLine(out lineString))
        {
            data	    = new ManageLevelupNeedPointData();
            idx         = 0;

			// Only the first three columns are read, in the order statValue, calcBase, calcPlus;
			// any further fields in a row are ignored.
			data.statValue          = int.Parse(lineString[idx++]);
                    
            data.calcBase	        = int.Parse(lineString[idx++]);
			data.calcPlus			= int.Parse(lineString[idx++]);

			// Dictionary.Add throws ArgumentException on a repeated statValue, and nothing here
			// catches it. Each statValue must be unique, or Initialize fails with that exception.
			dicData.Add(data.statValue, data);
        }

		table.Close();

		return true;
    }

	//===============================================================
	//                  접근자
	//===============================================================
	public static ManageLevelupNeedPointData GetData(int statValue)
    {
        ManageLevelupNeedPointData	data = null;
		// Matches the exact key only. A stat value with no row of its own is logged and yields
		// null, with no fallback to a nearby value.
		if (Inst.dicData.TryGetValue(statValue, out data))
		{
			return data;
		}

		Debug.LogErrorFormat("{0} TryGetValue Fail [statValue : {1}]", Inst.ToString(), statValue);

		return null;
	}
}
