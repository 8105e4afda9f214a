/*
 * Loads weekly versus reward rows and groups them into lists keyed by a mode and rank kind pair
 * packed into one int. LoadData parses each row and passes it to AddData, which adds consecutive
 * rows with the same key to a working list and stores that list in the dictionary when the key
 * changes. The last list is stored after the loop. GetDataList fetches a group and logs an error
 * when it is missing, and GetData picks the entry in that group whose rank range contains a given
 * rank.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//----------------------------------------------------------------
// VersusResultRewardData Λχψ[^
//
//----------------------------------------------------------------
public class VersusResultRewardData
{
	//=========================================================================
	// oΟ
	//=========================================================================
	public Versus.eModeType			modeType;
	public Versus.eRankKind			rankKind;
	public int						rankMin;
	public int						rankMax;
	public string					rankIcon;
	public long						rewardMoney;

	public int						rewardItemId1;
	public int						rewardItemValue1;

	public int						rewardItemId2;
	public int						rewardItemValue2;


	//=========================================================================
	// Ag[eBeB
	//=========================================================================
	public int		uniqueKey	{	get { return MakeKey(modeType, rankKind); }}


	//=========================================================================
	// Agp\bh
	//=========================================================================
	//-------------------------------------------------------
	/// <summary>
	/// Ό
	/// </summary>
	public static int MakeKey(Versus.eModeType type, Versus.eRankKind kind)
	{
		// Puts the mode in the high 16 bits and the kind in the low bits, so mode 1 and kind 2
		// give 65538. Keys stay distinct only while kind is non-negative and below 65536.
		return ((int)type << 16) | (int)kind;
	}
}



//----------------------------------------------------------------
// VersusWeeklyResultRewardTBL Λχψ[^
//
//----------------------------------------------------------------
public class VersusWeeklyResultRewardTBL : Singleton<VersusWeeklyResultRewardTBL>, ITable
{
	//=========================================================================
	// oΟ
	//=========================================================================

	private Dictionary<int, List<VersusResultRewardData>>	dicData;				// eXg


	//=========================================================================
	// Άξ
	//=========================================================================
	//-------------------------------------------------------
	public VersusWeeklyResultRewardTBL()
	{
		dicData = new Dictionary<int, List<VersusResultRewardData>>();
	}

	//-------------------------------------------------------
	/// <summary>
	/// eXgΈλ
	/// </summary>
	public string ToString()
	{
		return string.Format("WeeklyResultReward {0}", dicData.Count);
	}

	//-------------------------------------------------------
	/// <summary>
	/// ϊ»
	/// </summary>
	public bool Initialize()
	{
		return LoadData(@"Table", "eVersusWeeklyResultReward.tbl");
	}

	//-------------------------------------------------------
	/// <summary>
	/// j
	/// </summary>
	public void Destroy()
	{
		dicData.Clear();
	}

	//-------------------------------------------------------
	/// <summary>
	/// fB[^Ώέ
	/// </summary>
	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if(!reader.Open(path, file)){
			return false;
		}

		string[] items;
		// The key starts at -1 and the list at null, so the first row goes down AddData's
		// new-group path.
		int key = -1;
		List<VersusResultRewardData> cLstData = null;

		while(reader.ReadLine(out items)){
			int i = 0;

			VersusResultRewardData data = new VersusResultRewardData();
			// The file stores mode and kind counting from 1, so subtracting 1 turns a stored 1
			// into enum value 0.
			data.modeType	= (Versus.eModeType)(int.Parse(items[i++]) - 1);
			data.rankKind	= (Versus.eRankKind)(int.Parse(items[i++]) - 1);
			data.rankMin	= int.Parse(items[i++]);
			data.rankMax	= int.Parse(items[i++]);
			data.rankIcon	= items[i++];
			data.rewardMoney = long.Parse( items[i++] );

			data.rewardItemId1 = int.Parse(items[i++]);
			data.rewardItemValue1 = int.Parse(items[i++]);

			data.rewardItemId2 = int.Parse(items[i++]);
			data.rewardItemValue2 = int.Parse(items[i++]);


			AddData(data, ref key, ref cLstData);
		}
		// The final group has no following key change to store it, so it is stored here. The
		// indexer replaces any list already under that key.
		if(cLstData != null){
			dicData[key] = cLstData;
		}
		reader.Close();
		return true;
	}

	//-------------------------------------------------------
	/// <summary>
	/// fB[^Ψp
	/// </summary>
	private void AddData(VersusResultRewardData data, ref int lstKey, ref List<VersusResultRewardData> lstData)
	{
		// While the working list exists and the key is unchanged, the row is appended and nothing
		// else runs.
		if(lstData != null){
			if(lstKey != data.uniqueKey){
				// €ψp
				dicData.Add(lstKey, lstData);
				lstData = null;
			}
			else{
				lstData.Add(data);
				return;
			}
		}

		lstKey = data.uniqueKey;
		// Starts a new group, but reuses a list already stored under this key if one exists.
		if(!dicData.TryGetValue(lstKey, out lstData)){
			lstData = new List<VersusResultRewardData>();
		}
		lstData.Add(data);
	}


	//=========================================================================
	// Agp\bh
	//=========================================================================
	//-------------------------------------------------------
	/// <summary>
	/// mF
	/// </summary>
	public static List<VersusResultRewardData> GetDataList(Versus.eModeType mode, Versus.eRankKind kind)
	{
		int key = VersusResultRewardData.MakeKey(mode, kind);
		List<VersusResultRewardData> result = null;
		// A missing key returns null after logging the table size and the requested mode and kind.
		if( Singleton<VersusWeeklyResultRewardTBL>.Inst.dicData.TryGetValue( key, out result ) == false ) {
			Debug.LogErrorFormat( "Can not get VersusWeeklyResultRewardTBL.{0} key:{1},{2}", Singleton<VersusWeeklyResultRewardTBL>.Inst.ToString(), mode, kind );
		}
		return result;
	}

	public static VersusResultRewardData GetData(Versus.eModeType mode, Versus.eRankKind kind, int rank)
	{
		List<VersusResultRewardData> lstData = GetDataList(mode, kind);
		if(lstData != null){
			// Returns the first entry whose rankMin to rankMax range, inclusive, contains rank.
			// With ranges 1–3 and 4–10, rank 5 picks the second entry. Null is returned when no
			// range matches or no list exists.
			foreach(VersusResultRewardData data in lstData){
				if(data.rankMin > rank){
					continue;
				}
				else if(rank > data.rankMax){
					continue;
				}
				return data;
			}
		}
		return null;
	}
}
