/*
 * Parses rows of achievement definitions into a dictionary keyed by UID. Each row holds a group
 * triple, label and enum ids, condition and reward arrays sized by maxLevel, and image names.
 * Initialize must run before the static GetData or GetDataList, which reach the dictionary through
 * the singleton instance, and Destroy empties it. GetData logs and returns null for an unknown
 * UID, while GetDataList hands back the dictionary itself.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class MissionAchievementData
{
    /// <summary>
    /// Sets the length of the condition and reward arrays, and so how many columns each row uses.
    /// </summary>
    public static readonly int maxLevel = 5;

    public int UID;
	// ^Label<업적 그룹및 이름>
	public	int[]	nMission_Group;
    //&Ref<MissionAchievementTBL/Key>
	public	int		szMission_Small_Name;
	// ^Label<업적 설명>
	public	int		szMission_Text;
	// ^Enum/MISSIONACHIEVEMENTTYPE<업적 타입>
	public	int		nMission_Type;
	// ?<업적 실행값><#8000>
	public	int		nMission_TypeValue;
	// ?<달성 조건><#9999>
	public	int[]	nMission_Condition;
	//&Ref<ItemKindTBL/UID>
	public	int[]	nReward_Item;
	// ?<획득 수량><#9999>
	public	int[]	nReward_Count;
	// !<업적 목적 이미지> 
	public	string	szLarge_Image;
	// ^Label<업적 목적 이미지 툴팁>
	public	int		szLarge_String;
	// !<업적 이미지> 
	public	string	szNormal_Image;
	// ^Label<업적 이미지 툴팁>
	public	int		szNormal_String;
}

//==================================================
// Informer
//==================================================
public class MissionAchievementTBL : Singleton<MissionAchievementTBL>, ITable
{
	/// <summary>
	/// Keyed by UID. A repeated UID in the file makes Dictionary.Add throw ArgumentException, which
	/// stops loading.
	/// </summary>
	Dictionary<int, MissionAchievementData>	dicData;

	//--------------------------------------------------
	//
	//--------------------------------------------------
	public MissionAchievementTBL()
	{
		dicData = new Dictionary<int, MissionAchievementData>();
	}

	//--------------------------------------------------
	//
	//--------------------------------------------------
	public override string ToString()
	{
		return string.Format("{0} Count<{1}>", GetType().Name, dicData.Count);
	}

	//--------------------------------------------------
	//
	//--------------------------------------------------
	public bool Initialize()
	{
		return LoadData("Tables", "MissionAchievementTBL.bytes");
	}

	//--------------------------------------------------
	//
	//--------------------------------------------------
	public void Destroy()
	{
		dicData.Clear();
	}

	//--------------------------------------------------
	//
	//--------------------------------------------------
	bool LoadData(string path, string file)
	{
		string[] arrStrBuffer;

		MissionAchievementData data;

		int nIndex, nCount;
		byte i, j, k;

		//----------
		TableReader	reader = new TableReader();

		if (reader.Open(path, file, false) == false)
			return false;

		while (reader.ReadLine(out arrStrBuffer) == true)
		{
			data = new MissionAchievementData();
			// With maxLevel at 5, each row uses 1 + 3 + 4 + 5 + 10 + 4 = 27 columns. A shorter row
			// throws IndexOutOfRangeException.
			nCount = MissionAchievementData.maxLevel;
			nIndex = 0;

			data.UID = int.Parse(arrStrBuffer[nIndex++]);

			data.nMission_Group = new int[3];
			// Byte counters are enough while the counts stay below 256.
			for (i = 0; i < 3; i++)
				data.nMission_Group[i] = int.Parse(arrStrBuffer[nIndex++]);

			data.szMission_Small_Name = int.Parse(arrStrBuffer[nIndex++]);
			data.szMission_Text		= int.Parse(arrStrBuffer[nIndex++]);

			data.nMission_Type		= int.Parse(arrStrBuffer[nIndex++]);
			data.nMission_TypeValue	= int.Parse(arrStrBuffer[nIndex++]);

			data.nMission_Condition = new int[nCount];
			for (j = 0; j < nCount; j++)
				data.nMission_Condition[j] = int.Parse(arrStrBuffer[nIndex++]);

			data.nReward_Item = new int[nCount];
			data.nReward_Count = new int[nCount];
			// Reward columns alternate item and count. With five levels, zero-based columns 13 to
			// 22 read item0, count0, item1, count1 and so on.
			for (k = 0; k < nCount; k++)
			{
				data.nReward_Item[k] = int.Parse(arrStrBuffer[nIndex++]);
				data.nReward_Count[k] = int.Parse(arrStrBuffer[nIndex++]);
			}

			// Image names are kept as raw strings, and the tooltip ids after them are parsed as
			// integers.
			data.szLarge_Image = arrStrBuffer[nIndex++];
			data.szLarge_String	= int.Parse(arrStrBuffer[nIndex++]);

			data.szNormal_Image	= arrStrBuffer[nIndex++];
			data.szNormal_String	= int.Parse(arrStrBuffer[nIndex++]);

			dicData.Add(data.UID, data);
		}

		reader.Close();
		return true; 
	}

	//--------------------------------------------------
	//
	//--------------------------------------------------
	public static Dictionary<int, MissionAchievementData> GetDataList()
	{
		// Returns the live dictionary, not a copy, so any change a caller makes is seen by every
		// later lookup.
		return Inst.dicData;
	}

	//--------------------------------------------------
	//
	//--------------------------------------------------
	public static MissionAchievementData GetData(int uID)
	{
		MissionAchievementData data = null;

		if (Inst.dicData.TryGetValue(uID, out data) == false)
		{
			Debug.LogErrorFormat("TBL<{0}> Invalid key<{1}>", Inst, uID);
			return null;
		}

		return data;
	}
}
