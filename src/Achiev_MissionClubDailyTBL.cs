/*
 * Defines a twelve-field record for a mission row and a table that loads such rows into a list and
 * finds one by its uID. The static GetData scans the singleton instance's list in file order, so
 * Initialize must run first, and Destroy clears the list. An unknown uID is logged and yields
 * null.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

//==================================================
// Informer
//==================================================
public class MissionClubData
{
	// ^Label<미션 그룹>
	public int group
	{
		get;
		set;
	}
	// ^Label<UID>
	public int uID
	{
		get;
		set;
	}
	// ^Label<미션 명칭>
	public int name
	{
		get;
		set;
	}
	// ^Label<미션 설명문>
	public int text
	{
		get;
		set;
	}
	// ^Enum/MISSIONCLUBTYPE<미션 타입>
	public int type
	{
		get;
		set;
	}
	// ?<미션 수치><#9999999999>
	public int condition
	{
		get;
		set;
	}
	// &Ref<UserLevelTBL/UID><경험치 보상 ID>
	public int expUID
	{
		get;
		set;
	}
	// ?<경험치 보상 수량><#9999999999>
	public int expCount
	{
		get;
		set;
	}
	// &Ref<ItemKindTBL/UID><보상 아이템>
	public int rewardUID
	{
		get;
		set;
	}
	// ?<보상 수량><#99999999>
	public int rewardCount
	{
		get;
		set;
	}
	// ?<적용범위 - 씬 번호><#9999>
	public int scene
	{
		get;
		set;
	}
	// ?<적용범위 - 서브 씬 번호><#9999>
	public int subScene
	{
		get;
		set;
	}
}

//==================================================
// Informer
//==================================================
public class MissionClubDailyTBL : Singleton<MissionClubDailyTBL>, ITable
{
	/// <summary>
	/// Rows are kept in file order. group is stored but never used for lookup, so uID alone
	/// identifies a row, and among duplicates the first wins.
	/// </summary>
	List<MissionClubData> lstData;

	//--------------------------------------------------
	//
	//--------------------------------------------------
	public MissionClubDailyTBL()
	{
		lstData = new List<MissionClubData>();
	}

	//--------------------------------------------------
	//
	//--------------------------------------------------
	public override string ToString()
	{
		return string.Format("{0} Count<{1}>", GetType().Name, lstData.Count);
	}

	//--------------------------------------------------
	//
	//--------------------------------------------------
	public bool Initialize()
	{
		return LoadData("Tables", "MissionClubDailyTBL.bytes");
	}

	//--------------------------------------------------
	//
	//--------------------------------------------------
	public void Destroy()
	{
		lstData.Clear();
	}

	//--------------------------------------------------
	//
	//--------------------------------------------------
	bool LoadData(string path, string file)
	{
		string[]			arrStrBuffer;
		MissionClubData		data;
		int					nIndex;

		//----------
		TableReader	reader = new TableReader();

		if (reader.Open(path, file, false) == false)
			return false;

		while (reader.ReadLine(out arrStrBuffer) == true)
		{
			data = new MissionClubData();
			nIndex = 0;

			// There are twelve integer columns in this exact order. A non-numeric value throws
			// FormatException and a short row throws IndexOutOfRangeException, either one ending
			// the load with prior rows kept.
			data.group	    = int.Parse(arrStrBuffer[nIndex++]);
			data.uID		= int.Parse(arrStrBuffer[nIndex++]);
			data.name		= int.Parse(arrStrBuffer[nIndex++]);
			data.text		= int.Parse(arrStrBuffer[nIndex++]);
			data.type		= int.Parse(arrStrBuffer[nIndex++]);
			// int.Parse throws OverflowException for any value above 2147483647, so each numeric
			// column must fit in a 32-bit int.
			data.condition	= int.Parse(arrStrBuffer[nIndex++]);
			data.expUID		= int.Parse(arrStrBuffer[nIndex++]);
			data.expCount	= int.Parse(arrStrBuffer[nIndex++]);
			data.rewardUID	= int.Parse(arrStrBuffer[nIndex++]);
			data.rewardCount= int.Parse(arrStrBuffer[nIndex++]);
			data.scene	    = int.Parse(arrStrBuffer[nIndex++]);
			data.subScene	= int.Parse(arrStrBuffer[nIndex++]);

			lstData.Add(data);
		}

		reader.Close();
		return true; 
	}

	//--------------------------------------------------
	//
	//--------------------------------------------------
	public static MissionClubData GetData(int uID)
	{
		MissionClubData data = null;

		// This is a linear search that breaks on the first uID match, so its cost grows with the
		// row count.
		foreach(MissionClubData iter in Inst.lstData)
		{
			if(uID == iter.uID)
			{
				data = iter;
				break;
			}
		}

		// data stays null only when no row matched.
		if(null == data)
		{
			Debug.LogErrorFormat("Invalid daily mission uid {0}", uID);
			return null;
		}			

		return data;
	}
}
