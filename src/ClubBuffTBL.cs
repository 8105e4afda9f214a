/*
 * Loads the club buff table into a dictionary keyed by uID and tracks the highest needLevel across
 * all rows. Each row describes one buff: its item, type, effect, value, level, required level,
 * duration in seconds, order number and scene pair. GetData looks up a single buff by uID.
 * GetLevelBuff scans every row for buffs whose needLevel equals the given level. Both read the
 * singleton instance, so Initialize must run before either is used.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ClubBuffData
{
	public int					uID;
	public int					itemUID;
	public ClubBuffType			buffType;
	public int					buffEffType;
	public int					buffValue;
	public int					buffLevel;
	public int					needLevel;
	public int					remainTime = 0;
	public int					orderNo = 0;
	public int					scene;
	public int					subScene;

	/// <summary>
	/// remainTime is treated as seconds: 90 gives 00:01:30, while zero or a negative value gives a
	/// zero TimeSpan.
	/// </summary>
	public System.TimeSpan remainTimer { get {
			if(0 < remainTime)
				return new System.TimeSpan(0, 0, remainTime);
			else
				return new System.TimeSpan(); } }
}

public class ClubBuffTBL : Singleton<ClubBuffTBL>, ITable
{
	private Dictionary<int, ClubBuffData>	dicData;
	/// <summary>
	/// Never reset by LoadData, so it only grows across loads and starts from the field default of
	/// 0.
	/// </summary>
	public int								maxLevel;

	public ClubBuffTBL()
	{
		dicData = new Dictionary<int, ClubBuffData>();
	}

	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	public override string ToString () 
	{
		return string.Format("ClubBuffTBL count : {0}", dicData.Count);
	}
	
	public bool Initialize()
	{
		return LoadData("Data/BattleData", "ClubBuff");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader iReader = new TableReader();
		if (iReader.Open(path, file, false) == false)
			return false;

		string[] arData;
		while (iReader.ReadLine(out arData))
		{
			ClubBuffData iClubBuffData = new ClubBuffData();

			int index = 0;
			iClubBuffData.uID = int.Parse(arData[index++]);
			iClubBuffData.itemUID = int.Parse(arData[index++]);
			// The parsed integer is cast with no range check, so a number with no named
			// ClubBuffType member still loads as an unnamed enum value.
			iClubBuffData.buffType = (ClubBuffType)int.Parse(arData[index++]);
			iClubBuffData.buffEffType = int.Parse(arData[index++]);
			iClubBuffData.buffValue = int.Parse(arData[index++]);
			iClubBuffData.buffLevel = int.Parse(arData[index++]);
			iClubBuffData.needLevel = int.Parse(arData[index++]);
			iClubBuffData.remainTime = int.Parse(arData[index++]);
			iClubBuffData.orderNo = int.Parse(arData[index++]);
			iClubBuffData.scene = int.Parse(arData[index++]);
			iClubBuffData.subScene = int.Parse(arData[index++]);

			// For needLevel values 1, 3 and 2 read in that order, maxLevel ends at 3.
			if(maxLevel < iClubBuffData.needLevel)
				maxLevel = iClubBuffData.needLevel;
			
			// Dictionary.Add throws on a duplicate uID, which stops the load partway.
			dicData.Add(iClubBuffData.uID, iClubBuffData);
		}

		iReader.Close();
		return true;
	}

	static public ClubBuffData GetData(int uID)
	{
		ClubBuffData iData = null;
		if (!Singleton<ClubBuffTBL>.Inst.dicData.TryGetValue(uID, out iData))
		{
			Debug.LogErrorFormat("ClubBuffTBL ID = ({0})=> Not found value!!", uID);
			return null;
		}
		return iData;
	}

	/// <summary>
	/// Matches needLevel exactly. The result follows the dictionary's enumeration order and is not
	/// sorted by orderNo.
	/// </summary>
	static public List<ClubBuffData> GetLevelBuff(int level)
	{
		List<ClubBuffData> list = new List<ClubBuffData>();

		foreach(KeyValuePair<int, ClubBuffData> v in Singleton<ClubBuffTBL>.Inst.dicData)
		{
			if(level == v.Value.needLevel)
				list.Add(v.Value);
		}

		// Returns null rather than an empty list when nothing matches, so callers must null-check.
		return 0 < list.Count ? list : null;
	}
}
