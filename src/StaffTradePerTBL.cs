/*
 * Loads per-grade acquisition rates for staff trades, keyed by kind and material grade, and serves
 * them through static lookups on the singleton instance. Each row carries overall manager and
 * coach rates, plus up to five graded rates for each of the two roles. Initialize fills the
 * dictionary from the TradePer table. Destroy clears it, after which lookups log an error and
 * return null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

//=============================================================================
// Class : StaffTradePerData
// Desc : 직원 트레이드 시 등급별 획득율 테이블

public class StaffTradePerData
{
    /// <summary>
    /// Uses the same packing as the option table's key: material grade in the high byte, kind in
    /// the low byte.
    /// </summary>
    public static int MakeKey( byte kindID, byte materialGrade) { return (materialGrade<<8) | kindID ; }

	public struct GradeProbability
	{
		public byte		grade;
		public double	probability;
	}

	public byte		kindID;
	public byte		materialGrade;	
	public double	managerPer;
	public double	coachPer;
    public List<GradeProbability>		managerGradeProb;
    public List<GradeProbability>		coachGradeProb;

	/// <summary>
	/// Computed on each read from the current kind and grade, so it matches the dictionary key only
	/// while those fields stay unchanged.
	/// </summary>
	public int key
	{
		get { return MakeKey(kindID, materialGrade); }
	}
}

// Class : StaffTradePerTBL
// Desc : 직원 트레이드 시 등급별 획득율 테이블

public class StaffTradePerTBL : Singleton<StaffTradePerTBL>, ITable
{
	Dictionary<int, StaffTradePerData> dicData; 

	public StaffTradePerTBL()
	{
		dicData = new Dictionary<int, StaffTradePerData>();
	}

	public override string ToString()
	{
		return string.Format("TradePerTBL total : {0}", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("Table/", "TradePer");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if(reader.Open(path, file, false)==false)
			return false;

		string[] szTokens;
		while(reader.ReadLine(out szTokens))
		{
            StaffTradePerData pData = new StaffTradePerData();
			byte	nFieldCount = 0;
			// Each row needs fourteen columns: kind, grade, manager rate, coach rate, five manager
			// grade rates, then five coach grade rates.
			pData.kindID			= byte.Parse(szTokens[nFieldCount++]);
			pData.materialGrade	= byte.Parse(szTokens[nFieldCount++]);
			pData.managerPer		= double.Parse(szTokens[nFieldCount++], CultureInfo.InvariantCulture);
  			pData.coachPer	= double.Parse(szTokens[nFieldCount++], CultureInfo.InvariantCulture);
			pData.managerGradeProb	= new List<StaffTradePerData.GradeProbability>();
            pData.coachGradeProb = new List<StaffTradePerData.GradeProbability>();

			byte index = 0;
			while(index < 5)
			{
                StaffTradePerData.GradeProbability GdProb = new StaffTradePerData.GradeProbability();
				// Grades are numbered from one by column position and keep that number when
				// earlier slots are skipped. For example, manager columns 0, 0.5, 0.3, 0.2, 0
				// yield grades 2, 3 and 4.
				GdProb.grade = (byte)(index+1);
				GdProb.probability = double.Parse(szTokens[nFieldCount++], CultureInfo.InvariantCulture);

				if( GdProb.probability != 0)
					pData.managerGradeProb.Add( GdProb );				

				++index;
			}	

			index = 0;
			while(index < 5)
			{
				StaffTradePerData.GradeProbability GdProb = new StaffTradePerData.GradeProbability();
				GdProb.grade = (byte)(index+1);
				GdProb.probability = double.Parse(szTokens[nFieldCount++], CultureInfo.InvariantCulture);

				if( GdProb.probability != 0)
					pData.coachGradeProb.Add( GdProb );				

				++index;
			}		

			// A duplicate kind and grade pair makes Add throw, and the remaining rows are not
			// loaded.
			dicData.Add( StaffTradePerData.MakeKey(pData.kindID, pData.materialGrade), pData );
		}
		return true;
	}

	public static StaffTradePerData GetData(byte kindID, byte materialGrade)
	{
		int key = StaffTradePerData.MakeKey(kindID, materialGrade);
		return GetData(key);
	}

	public static StaffTradePerData GetData(int key)
	{
		StaffTradePerData data = null;
		if(Inst.dicData.TryGetValue(key, out data) == false) {
			Debug.LogErrorFormat("{0}, Cant find Data id={1}", Inst, key);
		}
		return data;
	}

}
