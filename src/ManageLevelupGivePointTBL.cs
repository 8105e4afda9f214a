/*
 * Loads the level-up give-point table into lists grouped by playerKind and returns the row for a
 * given kind and level. Rows keep file order within each kind and are never sorted. Lookups
 * therefore scan linearly, and the first row with a matching level wins. Initialize must run
 * before GetData finds anything, and Destroy removes every group.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

//===============================================================
public class ManageLevelupGivePointData
{
	//---------------------------------------------------------------
	public int  playerKind;
    public int  level;
	public int  levelupGivePoint;
}

//===============================================================
public class ManageLevelupGivePointTBL : Singleton<ManageLevelupGivePointTBL>, ITable
{
	//===============================================================
	//                      private
	//===============================================================
    private Dictionary<int, List<ManageLevelupGivePointData>>	dicData;

	//===============================================================
	public ManageLevelupGivePointTBL()
	{
        dicData = new Dictionary<int, List<ManageLevelupGivePointData>>();
	}

	//===============================================================
	public override string ToString()
	{
		return string.Format("[ManageLevelupGivePointTBL table] Count {0}", dicData.Count);
	}

	//===============================================================
	public bool Initialize()
	{
		return LoadData(ClientDefine.STR_TABLE_PATH, ClientDefine.STR_LEVELUP_PAY_TABLE);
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
        // lstKey and lstData carry the previous row's group between iterations. This lets AddData
        // skip the dictionary lookup while playerKind stays the same.
        int								lstKey	= 0;
        List<ManageLevelupGivePointData>    lstData = null;
        ManageLevelupGivePointData        data    = null;
        string[]                        lineString;
        int                             idx;

        while (table.ReadLine(out lineString))
        {
            data                    = new ManageLevelupGivePointData();
			idx                     = 0;

			data.playerKind			= int.Parse(lineString[idx++]);
            data.level	            = int.Parse(lineString[idx++]);
            // The three columns are read in fixed order. A short row or a non-numeric field throws
            // out of Initialize and leaves the rows read so far in dicData.
            data.levelupGivePoint	= int.Parse(lineString[idx++]);

			AddData(data, ref lstKey, ref lstData);
        }

        table.Close();

        return true;
    }

    //===============================================================
    private void AddData(ManageLevelupGivePointData data, ref int lstKey, ref List<ManageLevelupGivePointData> lstData)
    {
        // A kind that reappears after other kinds is found again in dicData. Its rows therefore
        // end up in one list even when they are not contiguous in the file.
        if (lstData == null || lstKey != data.playerKind)
        {
            lstKey = data.playerKind;

            if (!(dicData.TryGetValue(lstKey, out lstData)))
            {
                lstData = new List<ManageLevelupGivePointData>();
                dicData.Add(lstKey, lstData);
            }
        }
        lstData.Add(data);
    }

    //===============================================================
    //                  접근자
    //===============================================================
    public static ManageLevelupGivePointData GetData(int playerKind, int level)
    {
		List<ManageLevelupGivePointData>	lstData;
        // An unknown kind is logged and returns null without any scan.
        if (!(Inst.dicData.TryGetValue(playerKind, out lstData)))
        {
            Debug.LogErrorFormat
				(
					"{0} TryGetValue Fail [playerKind : {1}]", Inst.ToString(), playerKind
				);
            return null;
        }

		for(int i = 0 ; i < lstData.Count ; ++i)
		{
			if(lstData[i].level == level)
			{
				return lstData[i];
			}
		}
		// Reached when the kind exists but none of its rows has this level; the miss is logged and
		// null is returned.
		Debug.LogErrorFormat
			(
				"{0} TryGetData Fail [playerKind : {1}][level : {2}]",
				Inst.ToString(), playerKind, level
			);

		return null;
    }
}
