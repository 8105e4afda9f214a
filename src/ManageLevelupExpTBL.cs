/*
 * Builds a level-up experience table for each player kind and converts between levels and
 * accumulated experience. LoadData groups rows by playerKind into ManageLevelupExpList instances.
 * It then sorts each list by level and fills levelupTotalExp with running sums, and
 * GetLevelByTotalExp depends on that final pass. The static lookups reach a kind's list through
 * GetDataList, which logs when the kind is absent.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

//===============================================================
public class ManageLevelupExpData
{
    //---------------------------------------------------------------
    public int  playerKind;
	public int  level;
	public int	levelupNeedExp;
	public int	levelupTotalExp;

	//---------------------------------------------------------------
    public static int Compare(ManageLevelupExpData left, ManageLevelupExpData right)
    {
        if (left.level > right.level)        return 1;
        if (left.level < right.level)	        return -1;

        return 0;
    }
}

//===============================================================
public class ManageLevelupExpList
{
    //---------------------------------------------------------------
    public int playerKind  { get; private set; }
    /// <summary>
    /// Holds the highest level seen by Add. It starts at 0, so a list whose levels are all zero or
    /// negative reports 0.
    /// </summary>
    public int maxLevel    { get; private set; }
    public List<ManageLevelupExpData> lstData { get; private set; }

    //---------------------------------------------------------------
    public ManageLevelupExpList(int kind)
    {
        playerKind = kind;
        maxLevel = 0;
        lstData = new List<ManageLevelupExpData>();
    }

    public void Add(ManageLevelupExpData data)
    {
        if (maxLevel < data.level)  maxLevel = data.level;

        lstData.Add(data);
    }

    /// <summary>
    /// Sorts by level, then stores in each row the sum of levelupNeedExp from the first row through
    /// that row. For example, need values 100, 150 and 200 for levels 1, 2 and 3 give totals 100,
    /// 250 and 450.
    /// </summary>
    public void Sort_And_CalculateTotalExp()
    {
        lstData.Sort(ManageLevelupExpData.Compare);

        int totalExp = 0;
        foreach (var data in lstData)
        {
            totalExp += data.levelupNeedExp;
            data.levelupTotalExp = totalExp;
        }
    }
}

//===============================================================
public class ManageLevelupExpTBL : Singleton<ManageLevelupExpTBL>, ITable
{
	//===============================================================
	//                      private
	//===============================================================
	private Dictionary<int, ManageLevelupExpList>	dicData;

	//===============================================================
	public ManageLevelupExpTBL()
	{
		dicData = new Dictionary<int, ManageLevelupExpList>();
	}

	//===============================================================
	public override string ToString()
	{
		return string.Format("[ManageLevelupExpTBL table] PlayerKind {0}", dicData.Count);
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

		// lstKey and lstData remember the previous row's list, so AddData looks up the dictionary
		// only when playerKind changes.
		int						lstKey  = 0;
		ManageLevelupExpList	lstData = null;
		ManageLevelupExpData	data    = null;
		string[]                lineString;
		int                     idx;

		while (table.ReadLine(out lineString))
        {
			data                    = new ManageLevelupExpData();
			idx                     = 0;

			data.playerKind			= int.Parse(lineString[idx++]);
			data.level				= int.Parse(lineString[idx++]);
			data.levelupNeedExp	    = int.Parse(lineString[idx++]);
            // Left at 0 here; the running total is filled in by Sort_And_CalculateTotalExp after
            // every row is read.
            data.levelupTotalExp    = 0;

            AddData(data, ref lstKey, ref lstData);
        }

        // Must run after all rows are in, because a kind's rows can be spread across the file and
        // its totals depend on the full sorted list.
        Sort_And_CalculateTotalExp();

        table.Close();

        return true;
    }

    //===============================================================
    private void AddData(ManageLevelupExpData data, ref int lstKey, ref ManageLevelupExpList lstData)
    {
		// A kind that reappears after other kinds is found again in dicData and appended to its
		// existing list.
		if(lstData == null || lstKey != data.playerKind)
        {
			lstKey = data.playerKind;

			if (!(dicData.TryGetValue(lstKey, out lstData)))
			{
				lstData = new ManageLevelupExpList(lstKey);
				dicData.Add(lstKey, lstData);
			}
        }
        lstData.Add(data);
	}

    //===============================================================
    //                  Sort_And_CalculateTotalExp
    //===============================================================
    private void Sort_And_CalculateTotalExp()
    {
		foreach (KeyValuePair<int, ManageLevelupExpList> pair in dicData)
        {
            pair.Value.Sort_And_CalculateTotalExp();
        }
    }

	//===============================================================
	//                  접근자
	//===============================================================
	public static ManageLevelupExpList GetDataList(int playerKind)
	{
		ManageLevelupExpList lstData = null;
		if (!(Inst.dicData.TryGetValue(playerKind, out lstData)))
		{
			// A missing kind is logged and null is returned; each caller below handles null
			// itself.
			Debug.LogErrorFormat("{0} TryGetValue Fail [playerKind : {1}]", Inst.ToString(), playerKind);
		}

		return lstData;
	}
	//-------------------------------------------------------------------------------------------------------
    public static ManageLevelupExpData GetData(int playerKind, int level)
    {
		ManageLevelupExpList lstData = GetDataList(playerKind);
		if (lstData != null)
		{
			foreach (ManageLevelupExpData pair in lstData.lstData)
			{
				if (pair.level == level)
				{
					return pair;
				}
			}
		}

		// Reached for a missing level or a missing kind. For a missing kind the error is logged
		// twice, here and in GetDataList.
		Debug.LogErrorFormat("{0} TryGetData Fail [playerKind : {1}][level : {2}]",
								Inst.ToString(), playerKind, level);

		return null;
    }

	//-------------------------------------------------------------------------------------------------------
	public static int	GetMaxPlayerLevel(int playerKind)
	{
		ManageLevelupExpList lstData = GetDataList(playerKind);

		// An unknown kind falls back to the fixed value 20 instead of null.
		if(lstData == null)
		  return 20;

		return lstData.maxLevel;
	}

	//-------------------------------------------------------------------------------------------------------
	public static int	GetLevelByTotalExp(int playerKind, int exp)
	{
		int					i;
		ManageLevelupExpData  data    = null;
        ManageLevelupExpList  lstData = GetDataList(playerKind);

        if ( lstData != null) 
		{
			// Returns one less than the level of the first row whose cumulative total exceeds exp.
			// With totals 100, 250 and 450 for levels 1 to 3, exp 120 stops at level 2 and returns
			// 1, and exp 50 returns 0. Exp of 450 or more passes every row and returns maxLevel,
			// 3.
			for (i = 0; i < lstData.lstData.Count; ++i)
			{
				data = lstData.lstData[i];
				if(exp < data.levelupTotalExp)
				{
					return data.level - 1;
				}
			}
            return lstData.maxLevel;
		}
		// An unknown kind yields level 1.
		return 1;
	}

	//-------------------------------------------------------------------------------------------------------
	public static int GetTotalExpByLevel(int playerKind, int level)
	{
		return 0;
	}
}
