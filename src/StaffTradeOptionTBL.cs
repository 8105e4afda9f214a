/*
 * Loads a table of extra staff trade options, one row per kind and material grade, into a
 * dictionary that static lookups read through the singleton instance. Initialize must run before
 * GetData. Destroy empties the dictionary, after which every lookup logs an error and returns
 * null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;


//=============================================================================
// Class : StaffTradeOptionData
// Desc : 직원 트레이드 시 추가되는 옵션 정보

public class StaffTradeOptionData
{
	/// <summary>
	/// Packs grade into the high byte and kind into the low byte, so each byte pair maps to a
	/// distinct key; kind 3 with grade 2 gives 0x0203, which is 515.
	/// </summary>
	public static int MakeKey( byte kindID, byte materialGrade) { return (materialGrade<<8) | kindID ; }
	public struct IncreaseProbability
	{
		public double	probVal;
		public long		cost;
	}

	public byte		kindID;
	public byte		materialGrade;	
	public double	maxProb;
	public byte		increaseGrade;
	public List<IncreaseProbability>	lstIncrease;
}

// Class : StaffTradeOptionTBL
// Desc : 직원 트레이드 시 추가되는 옵션 정보
public class StaffTradeOptionTBL : Singleton<StaffTradeOptionTBL>, ITable
{
	Dictionary<int, StaffTradeOptionData> dicData; 

	public StaffTradeOptionTBL()
	{
		dicData = new Dictionary<int, StaffTradeOptionData>();
	}

	public override string ToString()
	{
		return string.Format("StaffTradeOptionTBL total : {0}", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("Table/", "StaffTradeOption");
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
            StaffTradeOptionData pData = new StaffTradeOptionData();
			byte	nFieldCount = 0;
			// Each row needs ten columns: kind, grade, increase grade, max probability, then three
			// probability and cost pairs. A shorter row or an unparsable token throws.
			pData.kindID			= byte.Parse(szTokens[nFieldCount++]);
			pData.materialGrade	= byte.Parse(szTokens[nFieldCount++]);
  			pData.increaseGrade	= byte.Parse(szTokens[nFieldCount++]);
			pData.maxProb		= double.Parse(szTokens[nFieldCount++], CultureInfo.InvariantCulture);
			pData.lstIncrease	= new List<StaffTradeOptionData.IncreaseProbability>();

			byte index = 0;
			while(index < 3)
			{
				StaffTradeOptionData.IncreaseProbability Inc = new StaffTradeOptionData.IncreaseProbability();
				Inc.probVal = double.Parse(szTokens[nFieldCount++], CultureInfo.InvariantCulture);
				Inc.cost = long.Parse(szTokens[nFieldCount++]);

				// Pairs with zero probability are dropped, so the list holds zero to three steps,
				// packed without gaps.
				if( Inc.probVal != 0)
					pData.lstIncrease.Add( Inc );

				++index;
			}
			// A repeated kind and grade pair makes Add throw, which stops the load.
			dicData.Add( StaffTradeOptionData.MakeKey(pData.kindID, pData.materialGrade), pData );
		}
		return true;
	}

	public static StaffTradeOptionData GetData(byte kindID, byte materialGrade)
	{
		int key = StaffTradeOptionData.MakeKey(kindID, materialGrade);
		return GetData(key);
	}

	public static StaffTradeOptionData GetData(int key)
	{
		StaffTradeOptionData data = null;
		// A missing key only logs, so callers must handle null.
		if(Inst.dicData.TryGetValue(key, out data) == false) {
			Debug.LogErrorFormat("{0}, Cant find Data id={1}", Inst, key);
		}
		return data;
	}

}
