/*
 * Loads the club buff-slot table through TableReader into a dictionary keyed by slotCount,
 * recording the largest slot count seen while reading. Each row holds the extend count and the
 * point, cash and club-gold figures for that slot count. GetData reads the singleton instance's
 * dictionary, so Initialize must have loaded the table first.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClubBuffSlotData
{
	public int	slotCount = 0;
	public int	extendCount = 0;
	public int	point = 0;
	public int	cash = 0;
	public int	clubGold = 0;
}
public class ClubBuffSlotTBL : Singleton<ClubBuffSlotTBL>, ITable
{
	/// <summary>
	/// Keyed by slotCount, so each slot count maps to exactly one row.
	/// </summary>
	private Dictionary<int, ClubBuffSlotData> dicData;

	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	public int maxSlotcount { get; private set; }


	public ClubBuffSlotTBL()
	{
		dicData = new Dictionary<int, ClubBuffSlotData>();
	}

	public override string ToString () 
	{
		return string.Format("ClubBuffSlotTBL count : {0}", dicData.Count);
	}
	
	public bool Initialize()
	{
		return LoadData("Data/BattleData", "ClubBuff_Slot");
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

		// Reset before reading, so the maximum comes only from rows read in this load.
		maxSlotcount = 0;

		string[] arData;
		while (iReader.ReadLine(out arData))
		{
			ClubBuffSlotData iSlotData = new ClubBuffSlotData();

			int index = 0;
			// Columns are read in a fixed order; a short row throws IndexOutOfRangeException and a
			// non-integer cell throws FormatException.
			iSlotData.slotCount = int.Parse(arData[index++]);
			iSlotData.extendCount = int.Parse(arData[index++]);
			iSlotData.point = int.Parse(arData[index++]);
			iSlotData.cash = int.Parse(arData[index++]);
			iSlotData.clubGold = int.Parse(arData[index++]);

			if(maxSlotcount < iSlotData.slotCount)
			{
				maxSlotcount = iSlotData.slotCount;
			}

			// Dictionary.Add throws on a repeated slotCount, so each slot count must appear once,
			// and a second Initialize without Destroy would throw on the first row.
			dicData.Add(iSlotData.slotCount, iSlotData);
		}

		iReader.Close();
		return true;
	}

	static public ClubBuffSlotData GetData(int uID)
	{
		ClubBuffSlotData iData = null;
		// A missing key logs an error and returns null, so callers must check the result.
		if (!Singleton<ClubBuffSlotTBL>.Inst.dicData.TryGetValue(uID, out iData))
		{
			Debug.LogErrorFormat("ClubBuffSlotTBL ID = ({0})=> Not found value!!", uID);
			return null;
		}
		return iData;
	}
}
