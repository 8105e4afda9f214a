/*
 * Reads the "chargeMonth" table into a dictionary keyed by UID and serves lookups through the
 * singleton instance. Initialize must run before GetData can find anything, and Destroy empties
 * the dictionary.
 */
using System;
using System.Collections.Generic;

public class ChargeMonthData
{
	public int order;

    public int UID;

	public string itemIcon = string.Empty;

	public int itemName;

	public int desc;
}

public class ChargeMonthTBL : Singleton<ChargeMonthTBL>, ITable
{
	private Dictionary<int, ChargeMonthData> dicData;

	public ChargeMonthTBL()
	{
		this.dicData = new Dictionary<int, ChargeMonthData>();
	}

	public string ToString()
	{
		return string.Format("PcBang Count[{0}]", this.dicData.Count);
	}

	public bool Initialize()
	{
		return this.LoadData(StringBoard.TABLE_PATH, "chargeMonth");
	}

	public void Destroy()
	{
		this.dicData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader tableReader = new TableReader();
		if (!tableReader.Open(path, file, false))
		{
			return false;
		}
		string[] array;
		while (tableReader.ReadLine(out array))
		{
			int num = 0;
			ChargeMonthData chargeMonthData = new ChargeMonthData();
			// Columns are read in fixed order: order, UID, name id, icon text, description id.
			// int.Parse throws on an empty or non-numeric cell.
			chargeMonthData.order = int.Parse(array[num++]);
            chargeMonthData.UID = int.Parse(array[num++]);
			chargeMonthData.itemName = int.Parse(array[num++]);
			chargeMonthData.itemIcon = array[num++];
			chargeMonthData.desc = int.Parse(array[num++]);

			// Dictionary.Add throws on a repeated UID, which ends the load before Close runs.
			this.dicData.Add(chargeMonthData.UID, chargeMonthData);
		}
		tableReader.Close();
		return true;
	}

	public static ChargeMonthData GetData(int UID)
	{
		ChargeMonthData result = null;
		// When the UID is absent, TryGetValue leaves result null, so callers get null.
		Singleton<ChargeMonthTBL>.Inst.dicData.TryGetValue(UID, out result);
		return result;
	}
}
