/*
 * Reads rank-up step rows from a table file into a list held by the singleton and serves them
 * through static lookups. Initialize must run before the lookups return any rows, and Destroy
 * empties the list again.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 본부 랭크 스탭 테이블.
/// </summary>
public class ManageRankUpStepTBL : Singleton<ManageRankUpStepTBL>, ITable
{
	//////////////////////////////////////////////////////////////////
	// @ Private

	private List<ManageRankUpStepData> lstData;

	//////////////////////////////////////////////////////////////////
	// @ Public

	public ManageRankUpStepTBL() : base()
	{
		// Creating the list here means GetData returns an empty list rather than null before
		// Initialize runs.
		lstData	= new List<ManageRankUpStepData>();
	}

	/// <summary>
	/// 데이터 문자열
	/// </summary>
	public override string ToString()
	{
		return String.Format("본부 랭크 스탭 테이블 체크({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData(TableDefine.TABLE_PATH, TableDefine.ACTORTABLE_MANAGE_RANKUP);
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	//////////////////////////////////////////////////////////////////
	// @ Private

	private bool LoadData(string path, string file)
	{
		TableReader tr = new TableReader();

		// If the file cannot be opened, the method returns false and no rows are added.
		if(false == tr.Open(path, file, false))
			return false;

		string[] tmp;
		ManageRankUpStepData data;

		while(true == tr.ReadLine(out tmp))
		{
			// Each row resets the column index and reads columns in a fixed order: step, enchant
			// minimum, overall gap, staff rank minimum, base probability.
			int i			= 0;

			data			= new ManageRankUpStepData();

			data.rankupStep			= int.Parse(tmp[i++]);

			// Byte.Parse throws for values outside 0 to 255.
			data.matEnchantMin		= Byte.Parse(tmp[i++]);

			data.matOverallGap		= int.Parse(tmp[i++]);

			data.matStaffRankMin	= Byte.Parse(tmp[i++]);

			data.rankupBaseProb		= int.Parse(tmp[i++]);

			lstData.Add(data);
		}

		tr.Close();
		return true;
	}

	/// <summary>
	/// 랭크별 데이터 전체 반환
	/// </summary>
	public static List<ManageRankUpStepData> GetData()
	{
		return Inst.lstData;
	}

	/// <summary>
	/// 랭크로 데이터 1개 반환
	/// </summary>
	public static ManageRankUpStepData GetDataByRank(int rank)
	{
		ManageRankUpStepData ret = null;
		// A linear scan returns the first row whose step matches, or null if no row matches.
		foreach (ManageRankUpStepData data in GetData())
		{
			if(rank==data.rankupStep)
			{
				ret = data;
				break;
			}
		}
		return ret;
	}
}
