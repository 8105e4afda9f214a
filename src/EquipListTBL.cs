/*
 * Loads the equipment rows of a delimited table into memory once and answers lookups on them
 * through static calls on the singleton instance. LoadData fills two dictionaries in one pass: one
 * maps each row's unique ID to its data, and the other maps each positive set ID to the unique IDs
 * of that set's items. Initialize must run before any static getter. A second Initialize without
 * Destroy in between would hit duplicate keys. The getters log an error and return null or false
 * when an ID is missing, and IsMatchType maps a slot index onto table equipType codes, differently
 * for pitcher and batter items.
 */
using System.Collections.Generic;
using UnityEngine;


public class EquipListTBL : Singleton<EquipListTBL>, ITable
{

	// 리스트 테이블 변수----------------------------------
	Dictionary<int, PlayerEquipData> dicData;
	/// <summary>
	/// Set ID to the unique IDs of its items, in table row order; filled only for rows whose setID
	/// is above zero.
	/// </summary>
	Dictionary<int, List<int>> dicSetData;

	
    public EquipListTBL()
	{
		dicData = new Dictionary<int, PlayerEquipData>();
		dicSetData = new Dictionary<int, List<int>>();
    }
	
	public override string ToString()
	{
		return $"EquipListTBL: {(dicData.Count)}";
	}
	
	public bool Initialize()
	{
		// Returns false only when the table file cannot be opened; a malformed numeric cell throws
		// from int.Parse instead.
		return LoadData("DataTable", "Table_EquipListData");
	}
	
	public void Destroy()
	{
		// Emptying both dictionaries lets Initialize load again without duplicate-key exceptions
		// from Dictionary.Add.
		dicData.Clear();
		dicSetData.Clear();
	}
	
	#region Main
	bool LoadData(string path, string file)
	{
        string[] column_dat;

        PlayerEquipData inputData;
        int column;

        int i;
		List<int> setUIDList;

        TableReader reader = new TableReader();
		if (!reader.Open(path, file))
		{
            return false;
        }

        // Each row becomes one PlayerEquipData, with columns read strictly left to right through
        // the column cursor, so adding or removing a table column shifts every later field.
        while (reader.ReadLine(out column_dat))
        {
            column = 0;

            inputData = new PlayerEquipData();
            inputData.uniqueID = int.Parse(column_dat[column++]);
            // Column 1 is passed over without being stored.
            column++;
			inputData.equipType = int.Parse(column_dat[column++]);
			inputData.grade = int.Parse(column_dat[column++]);
            inputData.position = int.Parse(column_dat[column++]);
            inputData.showing = int.Parse(column_dat[column++]);
            inputData.AIshowing = int.Parse(column_dat[column++]);
            
            inputData.partsItemLeft = int.Parse(column_dat[column++]);
            inputData.partsItemRight = int.Parse(column_dat[column++]);
            inputData.partsItemLeft_Guard = int.Parse(column_dat[column++]);
            inputData.partsItemRight_Guard = int.Parse(column_dat[column++]);

            // Stats take two columns each, type then value, and their count is the length of
            // addStat; with a length of 3 they occupy columns 11 to 16, putting transcendItemID at
            // 17 and setID at 18.
            for (i = 0; i < inputData.addStat.Length; i++)
            {
                inputData.addStat[i] = new AddStatData((AddStatType)int.Parse(column_dat[column++]),
                    int.Parse(column_dat[column++]));
            }

            inputData.transcendItemID = int.Parse(column_dat[column++]);
            inputData.setID = int.Parse(column_dat[column++]);

            // A set ID of zero or below means the item belongs to no set.
            if (0 < inputData.setID)
            {
				setUIDList = null;

                if (dicSetData.TryGetValue(inputData.setID, out setUIDList) == false)
				{
					setUIDList = new List<int>();
					dicSetData.Add(inputData.setID, setUIDList);
				}

				// A UID that BinarySearch finds in the set's list is not appended again.
				if (setUIDList.BinarySearch(inputData.uniqueID) < 0)
					setUIDList.Add(inputData.uniqueID);
            }

            // Dictionary.Add throws on a repeated uniqueID, which ends the load with an exception.
            dicData.Add(inputData.uniqueID, inputData);
        }

        reader.Close();

		return true;
	}
	
	#endregion
	
	#region Method
		
	/// <summary>
	/// Logs an error with the table name and row count, then returns null, when the UID is absent,
	/// so callers must check for null.
	/// </summary>
	public static PlayerEquipData GetData(int equipUID)
	{
        PlayerEquipData data = null;
        if (Singleton<EquipListTBL>.Inst.dicData.TryGetValue(equipUID, out data) == false)
        {
            // data가 없을 경우
            Debug.LogErrorFormat("!! Error Table {0}  uID : {1}", Singleton<EquipListTBL>.Inst.ToString(), equipUID);
        }
        return data;
    }

	// 장비 리스트 가져오기
	public static List<PlayerEquipData> GetDataList(int equipType, int grade, int statType)
	{
		// Scans every row, so cost grows with table size; an item is added once for each addStat
		// slot whose type equals statType, so two matching slots add it twice and none leaves it
		// out.
		List<PlayerEquipData> retList = new List<PlayerEquipData>();
		foreach (PlayerEquipData data in Singleton<EquipListTBL>.Inst.dicData.Values)
		{
			// 타입이 다를경우 제외 
			if(data.equipType != equipType)
				continue;

			// 등급이 다를경우 제외
			if(data.grade != grade)
				continue;

			// 스텟증가 능력이 다를경우 제외
			for (int i = 0; i < data.addStat.Length; i++)
			{
				if ((int)data.addStat[i].statType != statType)
					continue;

				// 검색 성공
				retList.Add(data);
			}
		}

		return retList;
	}

	/// <summary>
	/// type is read as a PitcherEquipType or a BatterEquipType depending on the item's isPitcher
	/// flag, and matches when equipType equals the code tied to that slot; a missing UID logs an
	/// error and returns false.
	/// </summary>
	public static bool IsMatchType(int type, int equipUID)
	{
		PlayerEquipData testData = null;
		Singleton<EquipListTBL>.Inst.dicData.TryGetValue(equipUID, out testData);
		if (testData == null)
		{
            Debug.LogErrorFormat("!! Error Table {0}  uID : {1}", Singleton<EquipListTBL>.Inst.ToString(), equipUID);
            return false;
        }

        const int pitcherTypeGlove = 22;
        const int pitcherTypeSpike = 23;
        const int pitcherTypeGoggle = 21;
        const int pitcherTypeRoution = 25;
        const int pitcherTypeNeck = 24;
        const int pitcherTypeBubbleGum = 26;
        if (testData.isPitcher == true)
        {
            PitcherEquipType pitcherType = (PitcherEquipType)type;
            switch (pitcherType)
            {
                case PitcherEquipType.goggle:
                    if (testData.equipType == pitcherTypeGoggle)
                        return true;
                    break;
                case PitcherEquipType.spike:
                    if (testData.equipType == pitcherTypeSpike)
                        return true;
                    break;
                case PitcherEquipType.glove:
                    if (testData.equipType == pitcherTypeGlove)
                        return true;
                    break;
                case PitcherEquipType.rosinbag:
                    if (testData.equipType == pitcherTypeRoution)
                        return true;
                    break;
                case PitcherEquipType.necklace:
                    if (testData.equipType == pitcherTypeNeck)
                        return true;
                    break;
                case PitcherEquipType.bubbleGum:
                    if (testData.equipType == pitcherTypeBubbleGum)
                        return true;
                    break;
            }
        }
        else
        {
            const int BatterTypeBat = 11;
            const int BatterTypeBattingGlove = 12;
            const int BatterTypeGoggle = 15;
            const int BatterTypeGlove = 16;
            const int BatterTypeBatGuard = 19;
            const int BatterTypeGuardB = 14;
            const int BatterTypeGuardC = 13;
            const int BatterTypeSpike = 17;
            BatterEquipType batterType = (BatterEquipType)type;
            switch (batterType)
            {
                case BatterEquipType.goggle:
                    if (testData.equipType == BatterTypeGoggle)
                        return true;
                    break;
                case BatterEquipType.bat:
                    if (testData.equipType == BatterTypeBat)
                        return true;
                    break;
                case BatterEquipType.battingglove:
                    if (testData.equipType == BatterTypeBattingGlove)
                        return true;
                    break;
                case BatterEquipType.glove:
                    if (testData.equipType == BatterTypeGlove)
                        return true;
                    break;
                case BatterEquipType.spike:
                    if (testData.equipType == BatterTypeSpike)
                        return true;
                    break;
                // The guard slot accepts any of three equipType codes: 19, 14 or 13.
                case BatterEquipType.guard:
                    if (testData.equipType == BatterTypeBatGuard)
                    {
                        return true;
                    }
                    else if (testData.equipType == BatterTypeGuardB)
                    {
                        return true;
                    }
                    else if (testData.equipType == BatterTypeGuardC)
                    {
                        return true;
                    }
                    break;
            }
        }

        // Reached when the equipType differs from the slot's code or when the enum value has no
        // case in the switch.
        return false;
    }

	// 셋트 리스트 가져오기
	public static List<int> GetData_SetItemList(int setItemUID)
	{
        // Returns the list stored in the table itself, so a caller's changes to it affect later
        // lookups; null with a logged error when the set ID is unknown.
        List<int> data = null;
		if (false == Singleton<EquipListTBL>.Inst.dicSetData.TryGetValue(setItemUID, out data))
		{
            // data가 없을 경우
            Debug.LogErrorFormat("!! Error Table {0}  uID : {1}", Singleton<EquipListTBL>.Inst.ToString(), setItemUID);
        }
		return data;
	}


	#endregion
}
