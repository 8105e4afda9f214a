using UnityEngine;
using System.Collections.Generic;

public class ClubLevelUpData
{
	public int	level;				// 클럽 레벨
	public long	levelUpExp;			// 이 레벨이 되는 데 드는 경험치
	public long	accLevelupExp;		// 이 레벨까지의 누적 경험치
	public int	buffSlotCount;		// 열리는 버프 슬롯 수
}

/// <summary>
/// 클럽 레벨업 테이블, keyed by level.
/// </summary>
public class ClubLevelUpTBL : Singleton<ClubLevelUpTBL>, ITable
{
	private Dictionary<int, ClubLevelUpData>	dicData;
	/// <summary>
	/// Highest level in the table, 0 when it has no rows.
	/// </summary>
	public int									maxLevel { get; private set; }

	public ClubLevelUpTBL()
	{
		dicData = new Dictionary<int, ClubLevelUpData>();
	}

	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	public override string ToString ()
	{
		return string.Format("ClubLevelUpTBL count : {0}", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("Data/BattleData", "ClubLevelUp");
	}

	public void Destroy()
	{
		dicData.Clear();
		maxLevel = 0;
	}

	bool LoadData(string path, string file)
	{
		TableReader iReader = new TableReader();
		if (iReader.Open(path, file, false) == false)
			return false;

		maxLevel = 0;

		string[] arData;
		while (iReader.ReadLine(out arData))
		{
			ClubLevelUpData iData = new ClubLevelUpData();

			int index = 0;
			iData.level = int.Parse(arData[index++]);
			iData.levelUpExp = long.Parse(arData[index++]);
			iData.accLevelupExp = long.Parse(arData[index++]);
			iData.buffSlotCount = int.Parse(arData[index++]);

			if (maxLevel < iData.level)
				maxLevel = iData.level;

			dicData.Add(iData.level, iData);
		}

		iReader.Close();
		return true;
	}

	/// <summary>
	/// Logs an error and returns null for a level not in the table.
	/// </summary>
	static public ClubLevelUpData GetData(int level)
	{
		ClubLevelUpData iData = null;
		if (!Singleton<ClubLevelUpTBL>.Inst.dicData.TryGetValue(level, out iData))
		{
			Debug.LogErrorFormat("ClubLevelUpTBL ID = ({0})=> Not found value!!", level);
			return null;
		}
		return iData;
	}
}
